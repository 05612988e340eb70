/// <summary>
/// Lifecycle control through Start, Pause, Resume and Stop.
/// </summary>
interface IStateMachine
{
    void Start();
    void Pause();
    void Resume();
    void Stop();
}
