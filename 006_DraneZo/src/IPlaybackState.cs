/*
 * Read-only view of playback: playing, paused and looping flags, the Timeline, and the current
 * position.
 */
using System;

#nullable disable
#pragma warning disable CS1591
internal interface IPlaybackState
{
  bool IsPlaying();

  bool IsPaused();

  Timeline GetTimeline();

  bool IsLooping();

  TimeSpan GetPosition();
}
