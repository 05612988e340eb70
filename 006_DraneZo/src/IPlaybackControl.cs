/// <summary>
/// Playback controls: play, pause, resume, end and reset.
/// </summary>
internal interface IPlaybackControl {
    void Play();
    void End();
    void Pause();
    void Resume();
    void Reset();
}
