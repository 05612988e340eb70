/// <summary>
/// Contract with two operations, Flush and Reset.
/// </summary>
internal interface IFlushable2
{
	void Flush();
	void Reset();
}
