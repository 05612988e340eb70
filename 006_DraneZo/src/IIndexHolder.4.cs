/// <summary>
/// Get and set pair for a single integer index.
/// </summary>
internal interface IIndexHolder
{
	int GetIndex();
	void SetIndex(int index);
}
