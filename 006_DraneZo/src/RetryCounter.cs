/// <summary>
/// With a non-negative count, ResolveKind returns 1 count times, then always 2.
/// </summary>
internal sealed class RetryCounter : NodeFlagSource
{
	private int remaining;

	public RetryCounter(int count)
	{
		remaining = count;
	}

	public override short ResolveKind(Node4 node)
	{
		if (remaining == 0)
		{
			return 2;
		}
		remaining--;
		return 1;
	}
}
