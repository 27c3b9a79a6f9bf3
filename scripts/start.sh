#!/usr/bin/env bash
# Installs what is missing, loads the database, builds and serves the site on
# http://127.0.0.1:8080/ until stopped (Ctrl+C).
source "$(dirname "$0")/setup.sh"
trap stop_site EXIT
start_site
echo "POD.Admin: http://127.0.0.1:$POD_PORT/App/Admin/Logon.aspx"
wait
