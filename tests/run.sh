#!/usr/bin/env bash
# Builds everything, then runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete xvfb xauth >/dev/null
fi
dotnet build DaisyPod4.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# the registry of the tests: HKCU under their own HOME, HKLM under MONO_REGISTRY_PATH
scratch=$(mktemp -d)
trap 'rm -rf "$scratch"' EXIT
set +e
HOME="$scratch" MONO_REGISTRY_PATH="$scratch/machine" xvfb-run -a mono "$runner" tests/bin/DaisyPod4.Tests.dll "$@" | tee "$scratch/out.txt"
status=${PIPESTATUS[0]}
set -e
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$scratch/out.txt" | tail -1)
if [ -n "$summary" ]; then
  read -r total errors failed skipped <<<"$(echo "$summary" | grep -o '[0-9]*' | tr '\n' ' ')"
  echo "$((total - failed - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
fi
exit "$status"
