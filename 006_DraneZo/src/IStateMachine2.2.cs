/// <summary>
/// Lifecycle contract with start, pause, resume, stop and reset transitions.
/// </summary>
internal interface IStateMachine2
{
    void Start();
    void Pause();
    void Resume();
    void Stop();
    void Reset();
}
