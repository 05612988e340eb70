/// <summary>
/// Single parameterless Flush method with no result.
/// </summary>
internal interface IFlushable
{
	void Flush();
}
