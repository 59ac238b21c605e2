#!/usr/bin/env bash
# Builds everything, starts the site, its services and the LDAP example
# (scripts/start-ldap-example.sh), runs every xunit test project under Mono, stops the services
# and ends with the line "N passed, N failed".
ROOT=$(cd "$(dirname "$0")/.." && pwd)
RUN=$ROOT/.run
dotnet build "$ROOT/EvroTra.sln" -nologo -v q || exit 1
NO_BUILD=1 bash "$ROOT/scripts/start-ldap-example.sh" || { bash "$ROOT/scripts/stop.sh"; exit 1; }
export EVROTRA_RUN="$RUN"
RUNNER=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mkdir -p "$RUN/results"; rm -f "$RUN"/results/*.xml
for dll in "$ROOT"/*/tests/bin/Debug/net48/*.Tests.dll; do
  mono "$RUNNER" "$dll" -noshadow -parallel none -xml "$RUN/results/$(basename "$dll" .dll).xml"
done
bash "$ROOT/scripts/stop.sh"
python3 - "$RUN"/results/*.xml <<'PY'
import sys, xml.etree.ElementTree as ET
passed = failed = skipped = 0
for f in sys.argv[1:]:
    for a in ET.parse(f).getroot().iter("assembly"):
        passed += int(a.get("passed", 0)); failed += int(a.get("failed", 0)) + int(a.get("errors", 0)); skipped += int(a.get("skipped", 0))
print(f"{passed} passed, {failed} failed" + (f", {skipped} skipped" if skipped else ""))
sys.exit(1 if failed or not passed else 0)
PY
