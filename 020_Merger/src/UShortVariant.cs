using System;
using System.Linq;

/// <summary>
/// Holds a 16-bit unsigned integer value.
/// </summary>
internal sealed class UShortVariant: ValueBase
{
	private ushort ushortValue;

	#pragma warning disable 1591

	/// <summary>
	/// Gets the stored value.
	/// </summary>
	/// <returns>The stored value.</returns>
	public ushort GetUShortValue () 
	{
		return ushortValue;
	}

	#pragma warning restore 1591

	#pragma warning disable 1591

	/// <summary>
	/// Sets the stored value.
	/// </summary>
	/// <param name="value">value to set.</param>
	public void SetUShortValue (ushort value)
	{
		 ushortValue = value;
	}

	#pragma warning restore 1591

	#pragma warning disable 1591

	/// <summary>
	/// Gets or sets the stored value as an object.
	/// </summary>
	public override Object BoxedValue
	{
		get
		{
			// The value is boxed as UInt16, so callers reading it back get a ushort.
			return (Object)GetUShortValue();
		}
		set
		{
			// Each known kind is unboxed to its exact type before the cast, since unboxing to a
			// different numeric type throws.
			if (value is Int16)
				SetUShortValue((UInt16)(Int16)value);
			else if (value is Int32)
				SetUShortValue((UInt16)(Int32)value);
			else if (value is Int64)
				SetUShortValue((UInt16)(Int64)value);
			else if (value is UInt32)
				SetUShortValue((UInt16)(UInt32)value);
			else if (value is UInt64)
				SetUShortValue((UInt16)(UInt64)value);
			else if (value is Single)
				SetUShortValue((UInt16)(Single)value);
			else if (value is Double)
				SetUShortValue((UInt16)(Double)value);
			else
				SetUShortValue(Convert.ToUInt16(value));
		}
	}

	#pragma warning restore 1591

	/// <summary>
	/// Clones this instance.
	/// </summary>
	/// <returns>An equivalent field value.</returns>
	public override ValueBase Clone ()
	{
		var value = new UShortVariant ();
		value.SetUShortValue (ushortValue);
		value.SetValueType (GetValueType ());
		return value;
	}

	#pragma warning disable 1591

	/// <summary>
	/// Gets the kind of this value.
	/// </summary>
	public override int TypeId
	{
		get
		{
			return 7;
		}
	}

	#pragma warning restore 1591

	/// <summary>
	/// Takes over the value of another field value.
	/// </summary>
	/// <param name="source">The field value to convert from.</param>
	/// <returns>This field value.</returns>
	public override ValueBase ConvertFrom (ValueBase source)
	{
		// The value type is copied before the switch, so an unknown source kind still leaves it
		// changed when the exception is thrown.
		SetValueType (source.GetValueType ());
		switch (source.TypeId) {
		case 18: {
			SetUShortValue(Convert.ToUInt16 (((BooleanValue)source).GetFlag ()));
			break;
		}
		case 20: {
			SetUShortValue((UInt16)((DecimalValue)source).btu ());
			break;
		}
		case 22: {
			// A negative short wraps, so -2 becomes 65534.
			SetUShortValue((UInt16)((ShortVariant)source).GetShortValue ());
			break;
		}
		case 17: {
			SetUShortValue((UInt16)((ShortValue)source).bba ());
			break;
		}
		case 3: {
			SetUShortValue((UInt16)((SByteVariant)source).GetValue ());
			break;
		}
		case 7: {
			SetUShortValue(((UShortVariant)source).GetUShortValue ());
			break;
		}
		case 5: {
			SetUShortValue((UInt16)((ByteValue)source).aot ());
			break;
		}
		case 23: {
			SetUShortValue((UInt16)((Int64Variant)source).Value);
			break;
		}
		case 13: {
			SetUShortValue((UInt16)((UInt64Value)source).GetValue ());
			break;
		}
		case 16: {
			SetUShortValue(Convert.ToUInt16 (((EnumValue)source).GetEnum ()));
			break;
		}
		case 14: {
			// Content passes through Convert.ToUInt16, so a numeric string is parsed and a
			// negative or oversized value throws.
			SetUShortValue(Convert.ToUInt16 (((ObjectValue)source).Content));
			break;
		}
		case 21: {
			// The pointer is cast to int before narrowing, so on a 64-bit process an address above
			// the int range throws OverflowException.
			SetUShortValue((UInt16)(int)((IntPtrVariant)source).Pointer);
			break;
		}
		case 9: {
			SetUShortValue((UInt16)(uint)((UIntPtrValue)source).cfj ());
			break;
		}
		case 0: {
			SetUShortValue((UInt16)((FloatValue)source).Value);
			break;
		}
		case 1: {
			SetUShortValue((UInt16)((NumericValue)source).GetValue ());
			break;
		}
		default:
			throw new ArgumentOutOfRangeException ();
		}
		return this;
	}



}
