#!/usr/bin/env bash
# Builds IPFinder, then runs it under Mono against registries made here for the loopback adapter "lo".
set -u
cd "$(dirname "$0")"
dotnet build -c Release -nologo -v q || exit 1
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
passed=0 failed=0
check() { # name, values of lo's Connection key, expected output
	local key="$tmp/$1/LocalMachine/system/currentcontrolset/control/network/{4d36e972-e325-11ce-bfc1-08002be10318}/lo/connection"
	mkdir -p "$key"
	echo "<values>$2</values>" > "$key/values.xml"
	local got
	got=$(MONO_REGISTRY_PATH="$tmp/$1" mono bin/Release/net48/IPFinder.exe)
	if [ "$got" = "$3" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL $1: got '$got', want '$3'"; fi
}
check pci '<value name="PnpInstanceID" type="string">PCI\VEN_8086&amp;DEV_100E</value>' 127.0.0.1
check wireless '<value name="PnpInstanceID" type="string">USB\VID_0BDA&amp;PID_8179</value><value name="MediaSubType" type="int">2</value>' 127.0.0.1
check other '<value name="PnpInstanceID" type="string">ROOT\NET\0000</value>' ''
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
