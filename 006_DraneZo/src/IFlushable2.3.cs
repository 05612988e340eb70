/// <summary>
/// Declares one parameterless Flush method with no return value.
/// </summary>
internal interface IFlushable2

{
	void Flush();

}
