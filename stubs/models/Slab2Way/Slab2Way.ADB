"ModelName" Slab2Way
"Units" US
"Factor_DL_Ult" 1.2
"Factor_LL_Ult" 1.6
"Factor_SDL_Ult" 1.2
"Factor_X_Ult" 1.6
"Factor_Sec_Ult" 1.0
"Factor_DL_Ult1" 1.4
"Factor_LL_Ult1" 0.0
"Factor_SDL_Ult1" 1.4
"Factor_X_Ult1" 0.0
"Factor_Sec_Ult1" 1.0
"Factor_DL_Service" 1.0
"Factor_LL_Service" 0.3
"Factor_SDL_Service" 1.0
"Factor_X_Service" 0.0
"Factor_PT_Service" 1.0
"Factor_DL_Service2" 1.0
"Factor_LL_Service2" 1.0
"Factor_SDL_Service2" 1.0
"Factor_X_Service2" 1.0
"Factor_PT_Service2" 1.0
"Factor_DL_Ini" 1.0
"Factor_LL_Ini" 0.0
"Factor_SDL_Ini" 0.0
"Factor_X_Ini" 0.0
"Factor_PT_Ini" 1.15
"Conc-V*D" concrete volume and base reinforcement of the strip
Conc_Volume Strip Total Length 76.00 ft Width 24.00 ft Volume = 1194.67 ft3
RSPAN_1 ISO_1 Base bar Span (-) = 1 Location = RLOC_BOT From (ft) = 0.00 Qty (-) = 2 Size (#) = 4 Cover (in) = 1.00 Length (ft) = 24.00 Area (in2) = 0.20 Weight(lb/ft) 0.668
RSPAN_2 ISO_2 Base bar Span (-) = 2 Location = RLOC_BOT From (ft) = 0.00 Qty (-) = 2 Size (#) = 4 Cover (in) = 1.00 Length (ft) = 28.00 Area (in2) = 0.20 Weight(lb/ft) 0.668
RSPAN_3 ISO_3 Base bar Span (-) = 3 Location = RLOC_BOT From (ft) = 0.00 Qty (-) = 2 Size (#) = 4 Cover (in) = 1.00 Length (ft) = 24.00 Area (in2) = 0.20 Weight(lb/ft) 0.668
RSPAN_2 MESH_1 Base mesh Span (-) = 2 Location = RLOC_TOP From (ft) = 10.00 Qty (-) = 16 Spacing(in) 18.00 Size (#) = 3 Cover (in) = 1.00 Length (ft) = 8.00 Area (in2) = 0.11 Weight(lb/ft) 0.376
END_BASE_REINFORCEMENT
