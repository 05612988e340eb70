/// <summary>
/// Declares a single Flush operation.
/// </summary>
internal interface IFlushable5
{
	void Flush();
}
