#!/usr/bin/env bash
# Runs the command given where the stand-in LH device (lh_device.sh) is the one serial port that
# SerialPort.GetPortNames lists: in a private mount namespace, a tmpfs over /sys/class/tty holds one
# entry, ttyLH0, and socat's pseudo-terminal is bind-mounted over /dev/ttyLH0. No real port is
# touched or listed. Needs root, unshare and socat.
#   bash stubs/with-lh-device.sh dotnet test EvneDor.sln
set -eu
if [ "${LH_DEVICE_NAMESPACE:-}" != 1 ]; then
    exec unshare -m --propagation private env LH_DEVICE_NAMESPACE=1 bash "$0" "$@"
fi
here=$(cd "$(dirname "$0")" && pwd)
work=$(mktemp -d)
socat PTY,link="$work/pty",raw,echo=0 EXEC:"bash $here/lh_device.sh" &
device=$!
trap 'kill $device 2>/dev/null; umount /dev/ttyLH0 2>/dev/null; rm -f /dev/ttyLH0; rm -rf "$work"' EXIT
for _ in $(seq 50); do [ -e "$work/pty" ] && break; sleep 0.1; done
mount -t tmpfs lh-device /sys/class/tty
mkdir -p /sys/class/tty/ttyLH0/device/tty
touch /dev/ttyLH0
mount --bind "$(readlink -f "$work/pty")" /dev/ttyLH0
"$@"
