#!/usr/bin/env bash
# Starts the updater under Mono from the current folder (the game folder: VersionFile and GameFile are relative to it).
# Usage: bash start.sh [path/to/GamestudioUpdater.exe]   (default: the Release build of src/)
# Mono reads user-scoped settings only from a user.config of its own, so the settings of the
# exe.config beside the exe are copied there first.
set -e
exe=$(readlink -f "${1:-$(dirname "$0")/src/bin/Release/net48/GamestudioUpdater.exe}")
hash=$(printf 'file://%s' "$exe" | sha1sum | cut -d' ' -f1)
dir="$HOME/.local/share/GamestudioUpdater/GamestudioUpdater.exe_Url_$hash"
mkdir -p "$dir"
cp "$exe.config" "$dir/user.config"
MONO_IOMAP=all exec mono "$exe"
