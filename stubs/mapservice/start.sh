#!/usr/bin/env bash
# Runs the map service stand-in (geocoding for the ship-to popup) in the foreground on 127.0.0.1:8091.
exec python3 "$(dirname "$0")/server.py" 8091
