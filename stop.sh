#!/usr/bin/env bash
# Stops what ./start.sh started, by the process ids it kept.
cd "$(dirname "$0")"
[ -f .run/pids ] || exit 0
pids=$(cat .run/pids)
kill $pids 2>/dev/null
for pid in $pids; do
    while ps -o stat= -p "$pid" | grep -qv Z; do sleep 0.2; done
done
rm -f .run/pids
