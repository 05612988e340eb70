/// <summary>
/// Reads and sets an integer count through a getter and setter pair.
/// </summary>
internal interface ICountable
{
	int GetCount();

	void SetCount(int count);
}
