/// <summary>
/// Single method that pushes any pending buffered output onward.
/// </summary>
internal interface IFlushable
{
	void Flush();
}
