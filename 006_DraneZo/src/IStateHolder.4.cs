/// <summary>
/// Gets and sets a PendingCall state.
/// </summary>
internal interface IStateHolder
{
    void SetState(PendingCall state);
    PendingCall GetState();
}
