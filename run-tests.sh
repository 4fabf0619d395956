#!/usr/bin/env bash
# すべてのパートをビルドし、テストを mono + xunit.console (Xvfb 上) で実行する。
set -eo pipefail
cd "$(dirname "$0")"
dotnet build SupportWareII.slnx -c Debug -nologo -v q
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
log=$(mktemp)
set +e
# テストが起動した子プロセスが出力を握っても待たないよう、パイプでなくファイルに書く
xvfb-run -a mono "$runner" bin/SupportWareII.Tests.dll -noshadow -parallel none "$@" >"$log" 2>&1
rc=$?
set -e
cat "$log"
line=$(grep -E 'Total: [0-9]+' "$log" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $rc
