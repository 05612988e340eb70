/// <summary>
/// Wraps a 16-bit flag word; bits 0 to 4 have named tests.
/// </summary>
internal sealed class StatusFlags
{
	private ushort flags;
	public StatusFlags(ushort value)
	{
		flags = value;
	}

	public ushort RawValue()
	{
		return flags;
	}

	public bool IsEnabled()
	{
		return (flags & 1) != 0;
	}

	public bool IsVisible()
	{
		return (flags & 2) != 0;
	}

	public bool IsLocked()
	{
		return (flags & 4) != 0;
	}

	public bool IsHidden()
	{
		return (flags & 8) != 0;
	}

	public bool IsReadOnly()
	{
		return (flags & 0x10) != 0;
	}

	/// <summary>
	/// Returns bits 8 to 15. Bits 5 to 7 have no accessor here.
	/// </summary>
	public byte HighByte()
	{
		return (byte)(flags >> 8);
	}
}
