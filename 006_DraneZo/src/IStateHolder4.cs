/// <summary>
/// Gets and sets a ready state.
/// </summary>
internal interface IStateHolder4
{
    IReadyState GetState();
    void SetState(IReadyState state);
}
