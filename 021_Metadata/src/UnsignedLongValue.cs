/*
 * Stores a ulong behind the ValueBase interface and converts into it from boxed objects or from
 * other ValueBase kinds. The BoxedValue setter handles common numeric types with casts and sends
 * anything else to Convert.ToUInt64. CopyFrom copies flags first, then dispatches on GetKind,
 * casts the other value to its concrete holder type and converts that holder's value.
 */
using System;

internal sealed class UnsignedLongValue : ValueBase
{
	private ulong value;

	public ulong GetValue()
	{
		return value;
	}

	public void SetValue(ulong newValue)
	{
		value = newValue;
	}

	public override object BoxedValue
	{
		get
		{
			return GetValue();
		}
		set
		{
			// Casts wrap or truncate rather than throw unless compiled checked: an int of -1
			// becomes 18446744073709551615, and a double of 3.9 becomes 3.
			switch (value)
			{
			case short shortValue:
				SetValue((ulong)shortValue);
				break;
			case int intValue:
				SetValue((ulong)intValue);
				break;
			case long longValue:
				SetValue((ulong)longValue);
				break;
			case float floatValue:
				SetValue((ulong)floatValue);
				break;
			case double doubleValue:
				SetValue((ulong)doubleValue);
				break;
			default:
				// Other types, such as byte, uint or string, go through Convert.ToUInt64, which
				// throws on negative or out-of-range values and gives 0 for null.
				SetValue(Convert.ToUInt64(value));
				break;
			}
		}
	}

	public override ValueBase Clone()
	{
		UnsignedLongValue copy = new UnsignedLongValue();
		copy.SetValue(value);
		copy.SetFlags(GetFlags());
		return copy;
	}

	public override ValueBase CopyFrom(ValueBase other)
	{
		// Flags are copied before the switch, so they are already replaced even if an unknown kind
		// then throws.
		SetFlags(other.GetFlags());
		switch (other.GetKind())
		{
		case ValueKind.Byte:
			SetValue(Convert.ToByte(((ByteValue)other).GetValue()));
			break;
		case ValueKind.ByteVariant:
			SetValue(((ByteVariant)other).GetValue());
			break;
		case ValueKind.Char:
			SetValue(((CharHolder)other).GetValue());
			break;
		case ValueKind.Int:
			SetValue((ulong)((IntValue)other).GetValue());
			break;
		case ValueKind.SByte:
			SetValue((ulong)((SByteWrapper)other).GetSByte());
			break;
		case ValueKind.Float:
			SetValue((ulong)((FloatHolder)other).GetValue());
			break;
		case ValueKind.UInt:
			SetValue(((UIntValue)other).GetValue());
			break;
		case ValueKind.Int64:
			SetValue((ulong)((Int64Holder)other).GetValue());
			break;
		case ValueKind.UInt64:
			SetValue(((UnsignedLongValue)other).GetValue());
			break;
		case ValueKind.Enum:
			SetValue(Convert.ToUInt64((object)((EnumDefaultHolder)other).GetValue()));
			break;
		case ValueKind.Object:
			SetValue(Convert.ToUInt64(((ObjectHolder)other).GetValue()));
			break;
		case ValueKind.Handle:
			SetValue((ulong)(long)((HandleHolder)other).Handle);
			break;
		case ValueKind.PointerSized:
			SetValue((ulong)((PointerSizedValue)other).GetPointerValue());
			break;
		case ValueKind.Decimal:
			SetValue((ulong)((DecimalValue)other).GetValue());
			break;
		case ValueKind.Boolean:
			SetValue(Convert.ToUInt64(((BooleanValue)other).GetValue()));
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
