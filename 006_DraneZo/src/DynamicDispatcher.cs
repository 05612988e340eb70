internal sealed partial class DynamicDispatcher : MemberAccessor
{
	/// <summary>
	/// Passes this instance and the tolerance to the inherited blpf.
	/// </summary>
	public DynamicDispatcher(Tolerance<int> tolerance)
	{
		blpf(this, tolerance);
	}

	public object ConvertArc(ByteBuffer5 source, int sourceIndex, ByteBuffer5 target, int targetIndex)
	{
		return null;
	}

	public void Reset()
	{
	}

	/// <summary>
	/// Resolves members by numeric id. The two known ids return property accessors bound to this
	/// object, and any other id falls through to the base class.
	/// </summary>
	public override object GetField(string name, int id, bool flag1, bool flag2, bool flag3)
	{
		switch (id)
		{
		case 1214453688:
			return new PropertyAccessor(this, StringTable5.Lookup(-844424345), 1214453688);
		case 1275922997:
			return new PropertyAccessor(this, StringTable5.Lookup(-844422945), 1275922997);
		default:
			return base.GetField(name, id, flag1, flag2, flag3);
		}
	}

	/// <summary>
	/// Uses the same ids as GetField. The first id calls Reset. The second casts arguments 0 and 2
	/// to buffers and converts arguments 1 and 3 to integers before calling ConvertArc, which
	/// returns null.
	/// </summary>
	public override object InvokeMethod(string name, int id, object[] args)
	{
		switch (id)
		{
		case 1214453688:
			Reset();
			return null;
		case 1275922997:
			return ConvertArc((ByteBuffer5)args[0], ValueConverter2.cpzl(args[1]), (ByteBuffer5)args[2], ValueConverter2.cpzl(args[3]));
		default:
			return base.InvokeMethod(name, id, args);
		}
	}
}
