#!/bin/bash
# Program.exe must move an xterm at each screen's centre by the work areas' offset (1280,200)
# to the other screen and log what it moves.
cd "$(dirname "$0")/.." || exit 1
dotnet build src -nologo -v q >/dev/null || { echo "0 passed, 1 failed"; exit 1; }
n=7; while [ -e /tmp/.X$n-lock ]; do n=$((n+1)); done
export DISPLAY=:$n
xvfb=$(stubs/desktop $DISPLAY)
trap 'kill $xterms $xvfb' EXIT
xterm -T left -geometry 40x10+500+300 2>/dev/null & xterms=$!
xterm -T right -geometry 40x10+1800+500 2>/dev/null & xterms="$xterms $!"
until xwininfo -name left && xwininfo -name right; do sleep 0.2; done >/dev/null 2>&1
log=$(MONO_TRACE_LISTENER=Console.Out mono src/bin/Debug/net48/Program.exe)
passed=0 failed=0
check() {
    if [ "$2" ]; then passed=$((passed+1)); else failed=$((failed+1)); echo "FAIL: $1"; fi
}
check "left moved right and down" "$(xwininfo -name left | grep 'Corners:  +1780+500 ')"
check "right moved back" "$(xwininfo -name right | grep 'Corners:  +520+300 ')"
check "log names title, process and rect" "$(grep -A2 'Window Title: : left' <<<"$log" | grep -A1 'Process Name: : xterm' | grep 'Left=500, Top=300, Right=744, Bottom=434')"
echo "$passed passed, $failed failed"
[ $failed = 0 ]
