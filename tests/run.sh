#!/usr/bin/env bash
# Runs both jobs through the built Program.exe under Mono, with key presses on standard input,
# and answers the file dialog with xdotool. Needs an X display (xvfb-run -a).
cd "$(dirname "$0")/.." || exit 1
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
passed=0 failed=0

# Runs the program, then types the text given into the file dialog once it is open and presses the key given.
run()
{
    printf 'ab' | timeout 60 mono bin/Debug/net48/Program.exe > "$tmp/out" 2>&1 &
    timeout 30 xdotool search --sync --name '^Open' windowfocus --sync type "$1" && xdotool key "$2"
    wait $!
    out=$(cat "$tmp/out")
}

# Passes when the program printed the lines given, in that order.
check()
{
    if [ "$(grep -xF -- "$2" <<< "$out")" = "$2" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; echo "$out"; fi
}

printf 'hello\n' > "$tmp/in.txt"
run "$tmp/in.txt" Return
check "DoWork prints each report" "$(seq -f 'Progress = %g' 0 10 100)"
check "ProcessFile hands the chosen file to the engine" "$tmp/in.txt: 6 bytes"

run "" Escape
check "ProcessFile hands null when the dialog is cancelled" "No file was chosen"

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
