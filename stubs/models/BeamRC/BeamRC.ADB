"Factor_DL_Ult" 1.20
"Factor_LL_Ult" 1.60
"Factor_SDL_Ult" 1.20
"Factor_X_Ult" 0.00
"Factor_Sec_Ult" 0.00
"Factor_DL_Ult1" 1.40
"Factor_LL_Ult1" 0.00
"Factor_SDL_Ult1" 1.40
"Factor_X_Ult1" 0.00
"Factor_Sec_Ult1" 0.00
"Factor_DL_Service" 1.00
"Factor_LL_Service" 0.30
"Factor_SDL_Service" 1.00
"Factor_X_Service" 0.00
"Factor_PT_Service" 0.00
"Factor_DL_Service2" 1.00
"Factor_LL_Service2" 1.00
"Factor_SDL_Service2" 1.00
"Factor_X_Service2" 0.00
"Factor_PT_Service2" 0.00
"Factor_DL_Ini" 1.00
"Factor_LL_Ini" 0.00
"Factor_SDL_Ini" 0.00
"Factor_X_Ini" 0.00
"Factor_PT_Ini" 0.00
Conc-V*D
VOLUME SPAN_1 3.71 SPAN_2 3.78 LENGTH 15.50 AREA 0.495 TOTAL m3 7.49
RSPAN_1 ISO_1 BAR 1 OF 3 SPAN 1 LOC = RLOC_TOP FROM = m 0.00 QTY = no. 2 SIZE = mm 16 COVER = mm 40 LENGTH = m 15.50 AREA = mm2 201 WT 1.58
RSPAN_1 ISO_2 BAR 2 OF 3 SPAN 1 LOC = RLOC_BOT FROM = m 0.00 QTY = no. 2 SIZE = mm 20 COVER = mm 40 LENGTH = m 15.50 AREA = mm2 314 WT 2.47
RSPAN_1 MESH_1 BAR 3 OF 3 SPAN 1 LOC = RLOC_TOP FROM = m 0.00 QTY = no. 12 @ 200 SIZE = mm 10 COVER = mm 25 LENGTH = m 15.50 AREA = mm2 79 WT 0.62
END_BASE_REBAR
