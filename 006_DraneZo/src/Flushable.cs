/// <summary>
/// A single TryFlush method that reports its outcome as a bool.
/// </summary>
internal interface Flushable
{
	bool TryFlush();
}
