/*
 * Stores an unsigned native-size integer as a PropertyValue with type code 20, boxing and unboxing
 * it through GetValue5 and SetValue3. CopyFrom copies the base value read by jyr through jys, then
 * converts the source's value according to its type code. Clone copies both the stored value and
 * that base value.
 */
using System;

internal sealed class NativeIntegerValue : PropertyValue
{
	private nuint storedValue;

	public NativeIntegerValue()
		: base((byte)20)
	{
	}

	public nuint BoxedValue2()
	{
		return storedValue;
	}

	public void Value(nuint newValue)
	{
		storedValue = newValue;
	}

	public override object GetValue5()
	{
		return BoxedValue2();
	}

	public override void SetValue3(object newValue)
	{
		// Unboxing needs an exact boxed nuint; a boxed int or ulong throws InvalidCastException.
		Value((nuint)newValue);
	}

	public override PropertyValue CopyFrom(PropertyValue source)
	{
		jys(source.jyr());
		byte b = source.jyq();
		// Each case casts the source to the class matching its code. Any code not listed throws
		// ArgumentOutOfRangeException.
		switch (b)
		{
		case 20:
			Value(((NativeIntegerValue)(object)source).BoxedValue2());
			break;
		case 12:
			Value((uint)((ShortField)(object)source).scq());
			break;
		case 1:
			Value((nuint)(ulong)((IndexedEntry)(object)source).nva());
			break;
		case 16:
			Value((uint)((UShortValue)(object)source).GetValue());
			break;
		case 3:
			Value((UIntPtr)((RowValue)(object)source).pqs());
			break;
		case 13:
			Value((nuint)(ulong)((IntegerValue)(object)source).GetValue());
			break;
		case 14:
			Value((nuint)((UInt64Value)(object)source).GetRawValue2());
			break;
		case 7:
			Value((nuint)((ObjectCarrier)(object)source).GetPayload());
			break;
		case 22:
			Value((nuint)(ulong)((DoubleField)(object)source).qyu());
			break;
		case 19:
			// Convert.ToUInt64 throws OverflowException for negative values.
			Value(new UIntPtr(Convert.ToUInt64(((EnumValueHolder)(object)source).doi())));
			break;
		case 8:
			Value((nuint)(ulong)((DoubleNode)(object)source).GetValue3());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}

	public override PropertyValue Clone()
	{
		NativeIntegerValue obj = new NativeIntegerValue();
		obj.Value(BoxedValue2());
		obj.jys(jyr());
		return obj;
	}
}
