/// <summary>
/// Reads and writes a single integer count.
/// </summary>
internal interface ICounter2
{
	int GetCount();

	void SetCount(int count);
}
