#!/usr/bin/env bash
# Starts the stand-ins the program needs here (run as root): points the episode guide's host at
# this machine and runs the web stand-in on port 80, unless it already answers.
set -e
cd "$(dirname "$0")"
grep -q "^127.0.0.1 epguides.com$" /etc/hosts || echo "127.0.0.1 epguides.com" >> /etc/hosts
if ! curl -s -o /dev/null http://127.0.0.1:80/charts/; then
  nohup python3 webstub/webstub.py 80 > /tmp/webstub.log 2>&1 &
  for _ in $(seq 50); do curl -s -o /dev/null http://127.0.0.1:80/charts/ && exit 0; sleep 0.1; done
  echo "web stand-in did not start" >&2; exit 1
fi
