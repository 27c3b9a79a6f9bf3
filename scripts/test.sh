#!/usr/bin/env bash
# Does what start.sh does, runs the tests against the running site, then stops it.
source "$(dirname "$0")/setup.sh"
trap stop_site EXIT
start_site
POD_URL=http://127.0.0.1:$POD_PORT/ dotnet test "$ROOT/tests/POD.Admin.Tests/POD.Admin.Tests.csproj" -nologo
