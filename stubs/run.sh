#!/usr/bin/env bash
# Starts the servers stand-in on a free port and the game (the console player) pointed at it
# through STUB_HOSTS; arguments go to the player (a scene name).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
[ -d "$here/server/node_modules" ] || (cd "$here/server" && npm ci --silent --no-audit --no-fund)
port=${PORT:-$(node -e 'const s=require("net").createServer().listen(0,"127.0.0.1",()=>{console.log(s.address().port);s.close()})')}
node "$here/server/server.js" "$port" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
export STUB_HOSTS=$(sed "/^$/d; s/\$/=127.0.0.1:$port/" "$here/server/hosts.txt" | paste -sd, -)
sleep 0.5
dotnet run --project "$here/Player" -- "$@"
