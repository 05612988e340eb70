/// <summary>
/// Declares a single parameterless Reset method with no result.
/// </summary>
internal interface IResettable5
{
	void Reset();
}
