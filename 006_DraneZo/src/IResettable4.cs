/// <summary>
/// Contract with a single parameterless Reset method.
/// </summary>
internal interface IResettable4
{
	void Reset();
}
