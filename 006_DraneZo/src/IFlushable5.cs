/// <summary>
/// Single Flush operation with no arguments and no result.
/// </summary>
internal interface IFlushable5

{

	public abstract void Flush();
}
