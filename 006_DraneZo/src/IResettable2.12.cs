/// <summary>
/// Contract with a single Reset method.
/// </summary>
internal interface IResettable2
{
	void Reset();
}
