/// <summary>
/// Combine returns the single non-null argument (null if both are null), and wraps the two in a
/// CombinedMask only when both are present. ResolveKind consults a part only if the node's flags
/// overlap that part's timestamp bits, and otherwise counts it as 1. It returns 2 if either side
/// gave 2, else 3 if either gave 3, else 1. GetTimestamp ORs the bits of both parts.
/// </summary>
internal sealed class CombinedMask : ITimedValue, INodeFilter
{
	public CombinedMask(ITimedValue first, ITimedValue second)
	{
		this.first = first;
		this.second = second;
	}

	public static ITimedValue Combine(ITimedValue first, ITimedValue second)
	{
		if (first == null)
		{
			if (second != null)
			{
				return second;
			}
			return first;
		}
		else
		{
			if (second != null)
			{
				return new CombinedMask(first, second);
			}
			return first;
		}
	}

	public short ResolveKind(Node4 node)
	{
		long flags = NodeFlagSource.GetNodeFlags(node);
		short firstKind = ((flags & this.first.GetTimestamp()) == 0L) ? (short)1 : this.first.ResolveKind(node);
		short secondKind = ((flags & this.second.GetTimestamp()) == 0L) ? (short)1 : this.second.ResolveKind(node);
		if (firstKind == 2 || secondKind == 2)
		{
			return 2;
		}
		if (firstKind == 3 || secondKind == 3)
		{
			return 3;
		}
		return 1;
	}

	public long GetTimestamp()
	{
		return this.first.GetTimestamp() | this.second.GetTimestamp();
	}

	private readonly ITimedValue first;

	private readonly ITimedValue second;
}
