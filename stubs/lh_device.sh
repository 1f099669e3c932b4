#!/usr/bin/env bash
# Stand-in for the LH serial device, which is not on these machines. It runs on the other end of a
# pseudo-terminal (with-lh-device.sh starts it there): it answers WHO with an lh_device line that
# names its version, and echoes every other line back.
while IFS= read -r line; do
    line=${line%$'\r'}
    if [ "$line" = WHO ]; then
        echo "lh_device stand-in 1.0"
    else
        printf '%s\n' "$line"
    fi
done
