/// <summary>
/// Array holder that also exposes an int array of indices.
/// </summary>
internal interface IIndexSource : IArrayHolder
{
	int[] Indices();
}
