/*
 * Wraps one byte as a ValueBase, readable and writable directly, as a boxed object, or by copying
 * from another ValueBase. Clone and CopyFrom both pass the source's lmz() result to hpy before
 * storing the byte. CopyFrom picks a conversion from the type code returned by the source's hpy(),
 * casting the source to the class that matches that code.
 */
using System;
internal sealed class ByteVariant : ValueBase
{
	private byte byteValue;

	public byte GetValue()
	{
		return byteValue;
	}

	public void SetValue(byte value)
	{
		byteValue = value;
	}

	public override ValueBase Clone()
	{
		ByteVariant copy = new ByteVariant();
		copy.SetValue(byteValue);
		copy.hpy(lmz());
		return copy;
	}

	public override object GetBoxedValue()
	{
		return GetValue();
	}

	public override void SetBoxedValue(object value)
	{
		// In an unchecked context these explicit casts truncate instead of throwing, so a boxed
		// int 300 becomes 44; any other input, including a boxed byte, goes through
		// Convert.ToByte, which throws when the value is out of range.
		if (value is short)
		{
			SetValue((byte)(short)value);
		}
		else if (value is int)
		{
			SetValue((byte)(int)value);
		}
		else if (value is long)
		{
			SetValue((byte)(long)value);
		}
		else if (value is ushort)
		{
			SetValue((byte)(ushort)value);
		}
		else if (value is uint)
		{
			SetValue((byte)(uint)value);
		}
		else if (value is ulong)
		{
			SetValue((byte)(ulong)value);
		}
		else if (value is float)
		{
			SetValue((byte)(float)value);
		}
		else if (value is double)
		{
			SetValue((byte)(double)value);
		}
		else
		{
			SetValue(Convert.ToByte(value));
		}
	}

	public override ValueBase CopyFrom(ValueBase other)
	{
		// This runs before the switch, so it still takes effect when an unlisted code makes the
		// switch throw.
		hpy(other.lmz());
		switch (other.hpy())
		{
		case 2:
			SetValue(Convert.ToByte((object)((EnumDefaultHolder)other).bne()));
			break;
		case 14:
			SetValue(Convert.ToByte(((ByteValue)other).fml()));
			break;
		case 8:
			SetValue((byte)((BooleanValue)other).cqy());
			break;
		case 16:
			SetValue((byte)((CharHolder)other).csh());
			break;
		case 20:
			SetValue((byte)((SByteWrapper)other).GetSByte());
			break;
		case 6:
			// The pointer value is narrowed to uint first, then to byte.
			SetValue((byte)(uint)((PointerSizedValue)other).GetPointerValue());
			break;
		case 7:
			SetValue((byte)((IntValue)other).GetValue());
			break;
		case 24:
			SetValue((byte)((DecimalValue)other).fny());
			break;
		case 26:
			SetValue((byte)((FloatHolder)other).fpu());
			break;
		case 15:
			SetValue((byte)(int)((HandleHolder)other).Handle);
			break;
		case 19:
			SetValue((byte)((UIntValue)other).GetValue());
			break;
		case 22:
			SetValue((byte)((Int64Holder)other).GetValue());
			break;
		case 12:
			SetValue(((ByteVariant)other).GetValue());
			break;
		case 17:
			SetValue(Convert.ToByte(((ObjectHolder)other).GetValue()));
			break;
		case 25:
			SetValue((byte)((UnsignedLongValue)other).GetValue());
			break;
		// Only the codes listed above are accepted; any other code throws.
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
