/// <summary>
/// Chooses an int result for an index and an aft option.
/// </summary>
internal interface IIndexedSelector
{
	int Select(int index, aft option);
}
