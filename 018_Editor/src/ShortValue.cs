/*
 * Wraps a 16-bit signed value in the ValueWrapper hierarchy under type code 25. SetValue2 stores a
 * boxed number by narrowing it, Clone copies value and value type, and Merge replaces this
 * wrapper's value and value type from another wrapper picked by its type code.
 */
using System;

internal sealed class ShortValue : ValueWrapper
{
	private short value;

	public ShortValue() : base(25)
	{
	}

	public short Value() => this.value;

	public void Value(short value) => this.value = value;

	public override object GetValue5() => this.Value();

	public override void SetValue2(object value)
	{
		// Known numeric types are narrowed by casts, which in an unchecked context keep the low 16
		// bits: an int 70000 becomes 4464; floats and doubles are truncated toward zero first.
		if (value is int)
		{
			this.Value((short)(int)value);
			return;
		}

		if (value is long)
		{
			this.Value((short)(long)value);
			return;
		}

		if (value is ushort)
		{
			this.Value((short)(ushort)value);
			return;
		}

		if (value is uint)
		{
			this.Value((short)(uint)value);
			return;
		}

		if (value is ulong)
		{
			this.Value((short)(ulong)value);
			return;
		}

		if (value is float)
		{
			this.Value((short)(float)value);
			return;
		}

		if (value is double)
		{
			this.Value((short)(double)value);
			return;
		}

		// Other types go through Convert.ToInt16, which throws for out-of-range values and gives 0
		// for null.
		this.Value(Convert.ToInt16(value));
	}

	public override ValueWrapper Clone()
	{
		ShortValue clone = new ShortValue();
		clone.Value(this.value);
		clone.SetValueType(this.GetValueType());
		return clone;
	}

	public override ValueWrapper Merge(ValueWrapper value)
	{
		// The value type is copied before the switch, so it changes even when an unknown type code
		// makes the method throw.
		this.SetValueType(value.GetValueType());
		switch (value.GetTypeCode())
		{
			case 0:
				// A boolean becomes 1 or 0.
				this.Value((short)Convert.ToByte(((BooleanValue)value).GetFlag()));

				break;
			case 10:
				this.Value(((ByteValue)value).GetByteValue());

				break;
			case 3:
				this.Value(((SByteValue)value).Value());

				break;
			case 25:
				this.Value(((ShortValue)value).Value());

				break;
			case 1:
				this.Value((short)((IntValue)value).GetValue2());

				break;
			case 26:
				this.Value((short)((LongValue)value).GetLongValue());

				break;
			case 13:
				this.Value(Convert.ToInt16(((EnumPropertyValue)value).GetEnumValue()));

				break;
			case 17:
				this.Value((short)((UShortValue)value).GetValue3());

				break;
			case 23:
				this.Value((short)((UnsignedValue)value).GetValue4());

				break;
			case 9:
				this.Value((short)((ULongValue)value).GetUnsignedValue());

				break;
			case 20:
				this.Value((short)((DoubleValue)value).GetNumber());

				break;
			case 19:
				this.Value((short)((FloatValue)value).Value());

				break;
			case 15:
				this.Value((short)(int)((PointerValue)value).Pointer());

				break;
			case 8:
				this.Value(Convert.ToInt16(((ObjectValue)value).GetStoredValue()));

				break;
			default:
				throw new ArgumentOutOfRangeException();
		}

		// Returns this, not a copy, so the merge mutates the receiver.
		return this;
	}
}
