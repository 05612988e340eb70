/// <summary>
/// Startable, stoppable, pausable machine that reports its current MachineState.
/// </summary>
internal interface IStateMachine
{
    MachineState GetState();

    void Start();

    void Stop();
    void SetPaused(bool paused);
}
