/// <summary>
/// Pair provider that also exposes its indices as an int array.
/// </summary>
internal interface IIndexTable : IPairProvider
{
	int[] GetIndices();
}
