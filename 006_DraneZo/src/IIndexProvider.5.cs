/// <summary>
/// Extends IContextBase with one getter that returns an int array.
/// </summary>
internal interface IIndexProvider : IContextBase
{
    int[] GetIndices();
}
