/// <summary>
/// Pausable activity that reports its paused and running status and a ved state.
/// </summary>
internal interface IFlowControl
{
    void Pause();

    bool IsPaused();

    bool IsRunning();

    ved GetState();
}
