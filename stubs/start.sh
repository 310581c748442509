#!/usr/bin/env bash
# The analysis program's part, played by a plain stand-in: it builds PTReportGenerator, lays out the
# program folder the analysis program's install would have (ReportSettings.xml, Report/adptrg.exe,
# BuildSum.exe) and its registry keys (HKLM\SOFTWARE\ADAPT\DRALERO and ADAPTPT, as a Mono registry
# under MONO_REGISTRY_PATH), copies a sample model to a scratch folder and starts
#   PTReportGenerator.exe <model folder> <model name>
# as the analysis program does after an analysis. Usage: stubs/start.sh [Slab2Way|BeamRC]
# The program folder and the registry stay in $PTREPORT_HOME (default /tmp/ptreportgenerator), so
# selection sets and company information survive a restart.
set -e
stubs=$(cd "$(dirname "$0")" && pwd)
model=${1:-Slab2Way}
home=${PTREPORT_HOME:-/tmp/ptreportgenerator}
program=$home/program
dotnet build "$stubs/../src/PTReportGenerator.csproj" -o "$program" -nologo -v q
dotnet build "$stubs/adptrgexe/adptrgexe.csproj" -o "$home/adptrgexe" -nologo -v q
mkdir -p "$program/Report"
cp "$home/adptrgexe/adptrgexe.exe" "$program/Report/adptrg.exe"
cp "$stubs/programs/BuildSum.exe" "$program/"
reg=$home/registry/LocalMachine/software/adapt
mkdir -p "$reg/dralero" "$reg/adaptpt"
echo "<values><value name=\"Path\" type=\"string\">$program/DRALERO.EXE</value></values>" > "$reg/dralero/values.xml"
rm -rf "$home/models/$model" && mkdir -p "$home/models"
cp -r "$stubs/models/$model" "$home/models/$model"
export MONO_IOMAP=all MONO_REGISTRY_PATH=$home/registry PATH=$stubs/programs:$PATH
run=(mono "$program/PTReportGenerator.exe" "$home/models/$model" "$model")
if [ -z "$DISPLAY" ]; then run=(xvfb-run -a "${run[@]}"); fi
exec "${run[@]}"
