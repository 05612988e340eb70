/// <summary>
/// A node made of two child nodes, with value equality on both. GetHashCode hashes the same two
/// children, so equal pairs give equal hashes, and the display name formats a call of the decoded
/// name with both children.
/// </summary>
internal sealed class RayPair : Node8
{
	public readonly Node8 First;

	public readonly Node8 Second;

	public RayPair(Node8 first, Node8 second)
	: base(1)
	{
		First = first;
		Second = second;
	}

	public override DynamicArray<object> GetArguments()
	{
		return new DynamicArray<object>(new object[] { First, Second });
	}

	public override string __nfbaf5ecad6242dc7b16da0df()
	{
		return StringDecoder2.GetString(1579334162);
	}

	public override int GetHashCode()
	{
		return Signature2.ComputeHash(1, new object[] { First, Second });
	}

	public override bool Equals(object? obj)
	{
		// Same reference first, then the type, then each child in turn through
		// TypeHelper.AreEqual.
		if (this == obj)
		{
			return true;
		}
		if (!(obj is RayPair other))
		{
			return false;
		}
		if (!TypeHelper.AreEqual<object>(First, other.First))
		{
			return false;
		}
		if (!TypeHelper.AreEqual<object>(Second, other.Second))
		{
			return false;
		}
		return true;
	}

	public override string GetDisplayName()
	{
		return Signature2.FormatCall(StringDecoder2.GetString(1579334162), new object[] { First, Second });
	}
}
