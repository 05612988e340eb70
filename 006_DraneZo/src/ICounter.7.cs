/// <summary>
/// Integer count accessor pair for reading and assigning the count.
/// </summary>
internal interface ICounter
{
	int GetCount();

	void SetCount(int count);
}
