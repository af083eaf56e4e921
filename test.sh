#!/usr/bin/env bash
# Starts the site as ./start.sh does, runs the tests, and stops what it started.
cd "$(dirname "$0")"
./start.sh || { ./stop.sh; exit 1; }
node --test tests/
rc=$?
./stop.sh
exit $rc
