/// <summary>
/// Pair provider that also exposes an int array of indices.
/// </summary>
interface IIndexedPair : IPairProvider
{
    int[] Indices();
}
