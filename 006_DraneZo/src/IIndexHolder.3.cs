/// <summary>
/// Holds an int index that GetIndex reads and SetIndex writes.
/// </summary>
internal interface IIndexHolder
{
	int GetIndex();

	void SetIndex(int index);
}
