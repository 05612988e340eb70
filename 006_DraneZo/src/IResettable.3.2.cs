/// <summary>
/// Declares a single parameterless Reset.
/// </summary>
internal interface IResettable
{
	void Reset();
}
