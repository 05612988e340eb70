/// <summary>
/// Extends read-only indexing with retrieval of the whole index array.
/// </summary>
internal interface IIndexProvider : IReadOnlyIndexable
{
    int[] GetIndices();
}
