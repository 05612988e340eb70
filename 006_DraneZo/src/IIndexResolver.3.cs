/// <summary>
/// Maps an int index to another int with the help of an IIndexSource.
/// </summary>
internal interface IIndexResolver
{
	int ResolveIndex(int index, IIndexSource source);
}
