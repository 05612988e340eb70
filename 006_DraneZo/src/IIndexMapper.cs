/// <summary>
/// Maps an int index to another int, given LoadOptions2.
/// </summary>
internal interface IIndexMapper
{
	int Map(int index, LoadOptions2 options);
}
