/// <summary>
/// Start, stop, pause and resume controls for playback.
/// </summary>
internal interface IPlayback
{
    void Start();
    void Stop();
    void Pause();
    void Resume();
}
