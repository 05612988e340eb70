/// <summary>
/// Applies one step to a chain state and returns the next link to walk.
/// </summary>
internal interface IChainable
{
    ChainState Apply(ChainState state);
    IChainable GetNext();
}
