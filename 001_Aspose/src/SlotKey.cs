/// <summary>
/// Pairs an int value with a byte of flags. Equality, the operators and hashing compare only the
/// value, so SlotKey(5, 1) equals SlotKey(5, 2). SetValue can still change the value.
/// </summary>
internal struct SlotKey
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int value;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly byte flags;

	public SlotKey(int value, byte flags)
		: this()
	{
		SetValue(value);
		this.flags = flags;
	}

	[ReservedMarkerAttribute]
	public int GetValue()
	{
		return value;
	}

	public void SetValue(int value)
	{
		this.value = value;
	}

	[ReservedMarkerAttribute]
	public byte GetFlags()
	{
		return flags;
	}

	public override bool Equals(object obj)
	{
		if (obj is SlotKey)
		{
			SlotKey other = (SlotKey)obj;
			return ValueEquals(other);
		}
		return false;
	}

	public bool ValueEquals(SlotKey other)
	{
		return other.GetValue() == GetValue();
	}

	public static bool operator ==(SlotKey left, SlotKey right)
	{
		return left.ValueEquals(right);
	}

	public static bool operator !=(SlotKey left, SlotKey right)
	{
		return !(left == right);
	}

	/// <summary>
	/// Hashing only the value keeps equal keys with different flags in the same bucket.
	/// </summary>
	public override int GetHashCode()
	{
		return GetValue().GetHashCode();
	}

	public override string ToString()
	{
		return GetValue().ToString();
	}
}
