#!/usr/bin/env bash
# Sets up a fresh machine for building, running and testing: Mono with WinForms, Xvfb, xdg-open, a Japanese font, and the stand-ins for the
# Windows SDK tools (stubs/ngen, stubs/regasm) installed into Mono's runtime folder, where the code starts them.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v resgen >/dev/null \
	|| ! compgen -G "/usr/lib/*/libXtst.so.6" >/dev/null || ! command -v xdg-open >/dev/null \
	|| ! fc-list 2>/dev/null | grep -q IPAGothic; then
	apt-get update -qq
	DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libmono-system-windows-forms4.0-cil xvfb xauth libxtst6 xdg-utils \
		fontconfig fonts-ipafont-gothic >/dev/null
fi
runtime="$(dirname "$(dirname "$(readlink -f "$(command -v mono)")")")/lib/mono/4.5"
for tool in ngen regasm; do
	if [ -f "stubs/$tool/$tool.csproj" ]; then
		dotnet build -v q -nologo "stubs/$tool/$tool.csproj" >/dev/null
		cp -f "out/$tool.exe" "$runtime/$tool.exe"
	fi
done
echo "setup: Mono $(mono --version | head -1 | awk '{print $5}'), tools installed in $runtime"
