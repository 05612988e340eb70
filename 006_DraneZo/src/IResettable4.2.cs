/// <summary>
/// A single Reset operation.
/// </summary>
internal interface IResettable4
{
	void Reset();
}
