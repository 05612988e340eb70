/// <summary>
/// Render lifecycle control with begin, suspend, resume and stop calls.
/// </summary>
internal interface IRenderState2 {
  void Begin();
  void Suspend();
  void Stop();
  void Resume();
}
