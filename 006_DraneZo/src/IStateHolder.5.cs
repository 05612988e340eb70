/// <summary>
/// Holds a settable state and exposes a history object.
/// </summary>
internal interface IStateHolder
{
    void SetState(IState state);
    IState GetState();
    IHistory GetHistory();
}
