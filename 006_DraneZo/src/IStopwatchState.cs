/*
 * Reports running, paused and expired flags, elapsed time and an error reporter.
 */
using System;


internal interface IStopwatchState
{
  bool IsRunning();

  bool IsPaused();

  ErrorReporter GetErrorReporter();

  bool IsExpired();

  TimeSpan GetElapsed();
}
