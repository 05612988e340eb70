/// <summary>
/// Lifecycle hooks for entering, exiting, suspending, resuming and cancelling a state.
/// </summary>
internal interface IStateTransitions
{
    void Enter();
    void Exit();
    void Suspend();
    void Resume();
    void Cancel();
}
