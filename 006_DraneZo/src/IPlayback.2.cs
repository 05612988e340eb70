/// <summary>
/// Playback controls: start, stop, pause, resume, and release through Dispose.
/// </summary>
internal interface IPlayback
{
  void Start();
  void Stop();
  void Pause();
  void Resume();
  void Dispose();
}
