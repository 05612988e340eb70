/// <summary>
/// Timer status: running, paused and expired flags, elapsed time and a gkl clock.
/// </summary>
internal interface ITimeSource {
  bool IsRunning();
  bool IsPaused();
  gkl GetClock();
  bool IsExpired();
  System.TimeSpan GetElapsed();
}
