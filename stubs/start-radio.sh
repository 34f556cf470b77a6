#!/bin/bash
# Stands in for the radio: joins a pty pair with socat, runs radio.py on one
# end and stores the other end as the program's COM port in the Mono registry.
# Usage: stubs/start-radio.sh [radio.py options, e.g. --freq-ex EX --akbk]
# Then run the program with LD_PRELOAD=<this dir>/ptyioctl.so (see ptyioctl.c).
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
DIR=${RADIO_DIR:-/tmp/lanrevel}
mkdir -p "$DIR"
[ -f "$HERE/ptyioctl.so" ] || gcc -shared -fPIC -o "$HERE/ptyioctl.so" "$HERE/ptyioctl.c" -ldl

rm -f "$DIR/radio-pc" "$DIR/radio-dev"
socat -d -d pty,raw,echo=0,link="$DIR/radio-pc" pty,raw,echo=0,link="$DIR/radio-dev" &
SOCAT=$!
trap 'kill $SOCAT $RADIO 2>/dev/null; wait; exit 0' INT TERM
for _ in $(seq 50); do
    [ -e "$DIR/radio-pc" ] && [ -e "$DIR/radio-dev" ] && break
    sleep 0.1
done

case " $* " in *" --save "*) SAVE=() ;; *) SAVE=(--save "$DIR/radio-memory.bin") ;; esac
python3 "$HERE/radio.py" --port "$DIR/radio-dev" "${SAVE[@]}" "$@" &
RADIO=$!

# COM-port setting (HKCU\Software\LanreVel\COMPort, ExpandString) as Mono stores it;
# other values already in the key are kept.
KEY=~/.mono/registry/CurrentUser/software/lanrevel
mkdir -p "$KEY"
OTHERS=$(python3 -c 'import re,sys
t=open(sys.argv[1]).read() if len(sys.argv)>1 else ""
print("".join(re.findall(r"<value name=\"(?!COMPort\")[^\"]*\".*?</value>\n", t, re.S)), end="")' \
    $([ -f "$KEY/values.xml" ] && echo "$KEY/values.xml"))
cat > "$KEY/values.xml" <<XML
<values>
${OTHERS}
<value name="COMPort"
type="expand">$DIR/radio-pc</value>
</values>
XML

echo "socat pid $SOCAT, radio.py pid $RADIO"
echo "program's port: $DIR/radio-pc (stored in $KEY/values.xml)"
echo "radio's port:   $DIR/radio-dev"
echo "run the program with LD_PRELOAD=$HERE/ptyioctl.so; Ctrl+C stops"
wait
