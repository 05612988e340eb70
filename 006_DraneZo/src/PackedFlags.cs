/// <summary>
/// Wraps a 16-bit value and tests its low five bits one at a time, each HasFlagN checking the bit
/// whose value is N. HighByte returns the upper eight bits.
/// </summary>
internal sealed class PackedFlags
{
	private ushort flags;

	public PackedFlags(ushort flags)
	{
		this.flags = flags;
	}

	public ushort GetRawValue()
	{
		return flags;
	}

	public bool HasFlag1()
	{
		return (flags & 1) != 0;
	}

	public bool HasFlag2()
	{
		return (flags & 2) != 0;
	}

	public bool HasFlag4()
	{
		return (flags & 4) != 0;
	}

	public bool HasFlag8()
	{
		return (flags & 8) != 0;
	}

	public bool HasFlag16()
	{
		return (flags & 0x10) != 0;
	}

	public byte HighByte()
	{
		return (byte)(flags >> 8);
	}
}
