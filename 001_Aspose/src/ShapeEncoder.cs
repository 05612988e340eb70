/// <summary>
/// Packs a default value kind and six pairs of value kinds into one int at two bits each, and reads
/// them back by index. The low two bits store period minus 2. Indexes past 5 wrap back into the
/// last period entries, so the stored pairs stand for a repeating tail. Offset and Limit return the
/// construction bytes.
/// </summary>
internal sealed class ShapeEncoder : IBoundedAccess, IIndexAccess
{
	private readonly int packedKinds;

	private readonly byte limitByte;

	private readonly byte offsetByte;

	public ShapeEncoder(ValueKind6 defaultKind, ValueKind6[] kinds, ValueKind6[] secondaryKinds, byte limit, byte offset, int period)
	{
		int num = period - 2;
		num = Pack(defaultKind, 2, num);
		int num2 = 4;
		ValueKind6 value = (ValueKind6)64;
		for (int k = 0; k < 6; k++)
		{
			if (k < kinds.Length)
			{
				value = kinds[k];
			}
			else
			{
				// Past the end of kinds the entry repeats its last period items: with four kinds
				// and period 2, k = 4 takes kinds[2] and k = 5 takes kinds[3].
				value = kinds[kinds.Length - (period - (k - kinds.Length) % period)];
			}
			num = Pack(value, num2, num);
			num2 += 2;
			if (k < secondaryKinds.Length)
			{
				value = secondaryKinds[k];
			}
			else
			{
				value = secondaryKinds[secondaryKinds.Length - (period - (k - secondaryKinds.Length) % period)];
			}
			num = Pack(value, num2, num);
			num2 += 2;
		}
		packedKinds = num;
		limitByte = limit;
		offsetByte = offset;
	}

	public ValueKind6 Get()
	{
		return Unpack(2);
	}

	public ValueKind6 GetAt(int index)
	{
		if (index >= 6)
		{
			// Recovers the period from the low bits, which holds while the period is 2 to 5; with
			// period 2, index 6 maps to 4 and index 7 to 5.
			int cycle = (packedKinds & 3) + 2;
			index = 6 - (cycle - (index - 6) % cycle);
		}
		return Unpack(index * 4 + 4);
	}

	public ValueKind6 Peek(int index)
	{
		if (index >= 6)
		{
			int cycle = (packedKinds & 3) + 2;
			index = 6 - (cycle - (index - 6) % cycle);
		}
		return Unpack(index * 4 + 6);
	}

	public int Offset()
	{
		return offsetByte & 0xFF;
	}

	public int Limit()
	{
		return limitByte & 0xFF;
	}

	public bool IsBounded()
	{
		return false;
	}

	private static int Pack(ValueKind6 kind, int shift, int bits)
	{
		switch (kind)
		{
		case (ValueKind6)96:
			bits |= 2 << shift;
			break;
		case (ValueKind6)32:
			bits |= 1 << shift;
			break;
		}
		return bits;
	}

	/// <summary>
	/// Only kinds 96 and 32 get nonzero codes, so any other kind packed earlier reads back as 64.
	/// </summary>
	private ValueKind6 Unpack(int shift)
	{
		switch ((packedKinds & (3 << shift)) >> shift)
		{
		default:
			return (ValueKind6)32;
		case 0:
			return (ValueKind6)64;
		case 2:
			return (ValueKind6)96;
		}
	}
}
