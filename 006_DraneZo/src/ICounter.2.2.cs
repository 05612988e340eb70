/// <summary>
/// Adds an integer count and an enabled flag, each readable and settable, to a timestamp.
/// </summary>
internal interface ICounter : ITimeStamp
{
	int GetCount();

	void SetCount(int count);

	bool IsEnabled();

	void SetEnabled(bool enabled);
}
