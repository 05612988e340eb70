/// <summary>
/// Returns an ovy state.
/// </summary>
internal interface IStateProvider
{
    ovy GetState();
}
