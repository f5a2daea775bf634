#!/usr/bin/env bash
# Starts the stand-in itch.io API and metrics server on loopback, then the phone stand-in with
# the app pointed at them. Commands are read from standard input (see README).
set -euo pipefail
cd "$(dirname "$0")"
API_PORT=${ITCHIO_API_PORT:-5170}
METRICS_PORT=${ITCHIO_METRICS_PORT:-5171}
if ! log=$(dotnet build ItchioInsights.slnx -v quiet -nologo 2>&1); then echo "$log"; exit 1; fi
dotnet stubs/ItchioApiServer/bin/Debug/net10.0/ItchioApiServer.dll --urls "http://127.0.0.1:$API_PORT" \
    --data "${ITCHIO_API_DATA:-stubs/ItchioApiServer/accounts.json}" &
API_PID=$!
dotnet stubs/MetricsServer/bin/Debug/net10.0/MetricsServer.dll --urls "http://127.0.0.1:$METRICS_PORT" \
    --data "${ITCHIO_METRICS_DATA:-stubs/MetricsServer/metrics.json}" &
METRICS_PID=$!
trap 'kill $API_PID $METRICS_PID 2>/dev/null' EXIT
for port in "$API_PORT" "$METRICS_PORT"; do
    until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
done
export ITCHIO_API_URL="http://127.0.0.1:$API_PORT/api"
export ITCHIO_INSIGHTS_METRICS_URL="http://127.0.0.1:$METRICS_PORT"
dotnet stubs/Host/bin/Debug/net10.0/ItchioInsights.Host.dll
