/// <summary>
/// Controls a runner's lifecycle through start, stop, pause and resume.
/// </summary>
internal interface IStepRunner
{
    void Start();
    void Stop();
    void Pause();
    void Resume();
}
