/// <summary>
/// Contract with a single parameterless Reset method.
/// </summary>
internal interface IResettable5
{
	void Reset();
}
