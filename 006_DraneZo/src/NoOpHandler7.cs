/// <summary>
/// Implements IFlushable5 with an empty Flush, for callers that need a flushable object.
/// </summary>
internal sealed class NoOpHandler7 : IFlushable5
{
	public void Flush()
	{
	}
}
