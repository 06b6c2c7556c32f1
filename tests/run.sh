#!/usr/bin/env bash
# Builds the restarter, then runs it as a user does and checks what it prints.
cd "$(dirname "$0")/.." || exit 1
dotnet build src || { echo "0 passed, 1 failed"; exit 1; }
bin=$PWD/src/bin/Debug/net10.0/Restarter
passed=0; failed=0
check() { if [ "$2" = 0 ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAILED: $1"; fi; }

# Missing server: the not-found message, and the program stays open until the timeout ends it.
empty=$(mktemp -d)
out=$(cd "$empty" && timeout 5 "$bin"); status=$?
grep -q "Le fichier NovaEMU.exe n'a pas été trouvé !" <<< "$out" && [ $status = 124 ]
check "missing server" $?
rm -rf "$empty"

# Start and restart, on one run in stubs/, beside the stand-in server that exits after a second.
out=$(cd stubs && timeout 8 "$bin")
grep -A1 "Démarrage de NovaEMU en cours..." <<< "$out" | grep -q "NovaEMU stand-in started"
check "start" $?
[ "$(grep -c "NovaEMU a bugué !" <<< "$out")" -ge 2 ] && [ "$(grep -c "NovaEMU stand-in started" <<< "$out")" -ge 3 ]
check "restart" $?

# Restart, many times over: a server that exits at once, on a small stack, must not bring the restarter down.
fast=$(mktemp -d); ln -s /bin/true "$fast/NovaEMU.exe"
out=$(cd "$fast" && ulimit -s 256 && timeout 10 "$bin"); status=$?
grep -q "NovaEMU a bugué !" <<< "$out" && [ $status = 124 ]
check "many restarts" $?
rm -rf "$fast"

echo "$passed passed, $failed failed"
[ $failed = 0 ]
