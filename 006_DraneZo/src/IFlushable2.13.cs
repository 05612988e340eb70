/// <summary>
/// Single-method contract for objects that can be flushed.
/// </summary>
internal interface IFlushable2
{
	void Flush();
}
