/*
 * Reports running, paused and expired flags, a PlaybackState and an elapsed TimeSpan.
 */
using System;

internal interface IScheduleState
{
    bool IsRunning();
    bool IsPaused();
    PlaybackState GetState();
    bool IsExpired();
    TimeSpan GetElapsed();
}
