/// <summary>
/// Single-method contract for types that can flush pending state.
/// </summary>
internal interface IFlushable2
{
	void Flush();
}
