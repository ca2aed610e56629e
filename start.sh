#!/usr/bin/env bash
# Starts FlickHockey on the stand-in device. Standard input is the device's input script
# (see README). The folders are laid out as on the device: /Application is the app package
# (this repository's Application/) and /Documents is the writable save folder.
# `./start.sh --layout` only lays the folders out.
set -e
cd "$(dirname "$0")"
ln -sfn "$PWD/Application" /Application
mkdir -p /Documents
if [ "$1" = "--layout" ]; then
	exit 0
fi
dotnet build src/FlickHockey.csproj -c Release -v q -nologo > /dev/null
exec dotnet src/bin/Release/net10.0/FlickHockey.dll
