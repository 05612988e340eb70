/*
 * Int64Holder stores one signed 64-bit integer behind ValueBase's boxed interface. GetValue and
 * SetValue read and write it directly. SetBoxedValue and CopyFrom convert other values into it,
 * and both Clone and CopyFrom carry the tag along with the number.
 */
using System;

internal sealed partial class Int64Holder : ValueBase
{
	public Int64Holder(long value)
		: this()
	{
		this.number = value;
	}

	public long GetValue()
	{
		return this.number;
	}

	public void SetValue(long value)
	{
		this.number = value;
	}

	public override object GetBoxedValue()
	{
		return this.GetValue();
	}

	public override void SetBoxedValue(object value)
	{
		// ulong goes through an explicit cast, so in an unchecked context values above
		// long.MaxValue wrap; for example, ulong.MaxValue becomes -1.
		if (value is ulong)
		{
			this.SetValue((long)((ulong)value));
			return;
		}
		// float and double are cast rather than passed to Convert, so they truncate toward zero
		// (2.9 becomes 2, -2.9 becomes -2) instead of rounding.
		if (value is float)
		{
			this.SetValue((long)((float)value));
			return;
		}
		if (value is double)
		{
			this.SetValue((long)((double)value));
			return;
		}
		// Convert.ToInt64 turns null into 0 and throws for out-of-range or unconvertible values.
		this.SetValue(Convert.ToInt64(value));
	}

	public override ValueBase Clone()
	{
		Int64Holder copy = new Int64Holder(this.number);
		copy.SetTag(this.GetTag());
		return copy;
	}

	public override ValueBase CopyFrom(ValueBase other)
	{
		// The tag is set before the switch, so an unsupported kind still changes the tag before
		// the exception is thrown.
		this.SetTag(other.GetTag());
		switch (other.GetKind())
		{
			case ValueKind.Byte:
				this.SetValue((long)Convert.ToByte(((ByteValue)other).GetValue()));
				break;
			case ValueKind.ByteVariant:
				this.SetValue((long)((ByteVariant)other).GetValue());
				break;
			case ValueKind.Char:
				this.SetValue((long)((CharHolder)other).GetValue());
				break;
			case ValueKind.Int32:
				this.SetValue((long)((IntValue)other).GetValue());
				break;
			case ValueKind.SByte:
				this.SetValue((long)((SByteWrapper)other).GetSByte());
				break;
			case ValueKind.Single:
				this.SetValue((long)((FloatHolder)other).GetValue());
				break;
			case ValueKind.UInt32:
				this.SetValue((long)((UIntValue)other).GetValue());
				break;
			case ValueKind.Int64:
				this.SetValue(((Int64Holder)other).GetValue());
				break;
			case ValueKind.UInt64:
				this.SetValue((long)((UnsignedLongValue)other).GetValue());
				break;
			case ValueKind.Enum:
				this.SetValue(Convert.ToInt64(((EnumDefaultHolder)other).GetValue()));
				break;
			case ValueKind.Object:
				this.SetValue(Convert.ToInt64(((ObjectHolder)other).GetValue()));
				break;
			case ValueKind.Handle:
				this.SetValue((long)((HandleHolder)other).Handle);
				break;
			case ValueKind.Pointer:
				this.SetValue((long)(ulong)((PointerSizedValue)other).GetPointerValue());
				break;
			// A decimal cast truncates toward zero and throws OverflowException outside the long
			// range.
			case ValueKind.Decimal:
				this.SetValue((long)((DecimalValue)other).GetValue());
				break;
			case ValueKind.Boolean:
				this.SetValue(Convert.ToInt64(((BooleanValue)other).GetValue()));
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}
		// Returns this so calls can be chained.
		return this;
	}

	private long number;
}
