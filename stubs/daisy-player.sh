#!/bin/sh
# Stand-in for the DAISY player (AMIS) that DaisyPod 4 starts to play a title:
# set as AmisPath, it prints the file it was asked to play (and appends it to
# $DAISY_PLAYER_LOG when that is set).
echo "playing: $1"
if [ -n "${DAISY_PLAYER_LOG:-}" ]; then
  echo "$1" >> "$DAISY_PLAYER_LOG"
fi
