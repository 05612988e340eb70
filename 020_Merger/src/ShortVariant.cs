using System;
using System.Linq;

/// <summary>
/// Holds a 16-bit signed integer value.
/// </summary>
internal sealed class ShortVariant: ValueBase
{

	private short shortValue;

	#pragma warning disable 1591

	/// <summary>
	/// Gets the stored value.
	/// </summary>
	/// <returns>The stored value.</returns>
	public short GetShortValue () 
	{
		return shortValue;
	}

	#pragma warning restore 1591

	#pragma warning disable 1591

	/// <summary>
	/// Sets the stored value.
	/// </summary>
	/// <param name="a">value to set.</param>
	public void SetShortValue (short a)
	{
		 shortValue = a;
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
			// The value is boxed as Int16, so callers reading it back get a short rather than an
			// int.
			return (Object)GetShortValue();
		}
		set
		{
			// Each known numeric kind is unboxed to its exact type before the explicit cast,
			// because unboxing an Int32 straight to Int16 would throw.
			if (value is Int32)
				SetShortValue((Int16)(Int32)value);
			else if (value is Int64)
				SetShortValue((Int16)(Int64)value);
			else if (value is UInt16)
				SetShortValue((Int16)(UInt16)value);
			else if (value is UInt32)
				SetShortValue((Int16)(UInt32)value);
			else if (value is UInt64)
				SetShortValue((Int16)(UInt64)value);
			else if (value is Single)
				SetShortValue((Int16)(Single)value);
			else if (value is Double)
				SetShortValue((Int16)(Double)value);
			else
				SetShortValue(Convert.ToInt16(value));
		}
	}

	#pragma warning restore 1591

	/// <summary>
	/// Clones this instance.
	/// </summary>
	/// <returns>An equivalent field value.</returns>
	public override ValueBase Clone ()
	{
		var value = new ShortVariant ();
		value.SetShortValue (shortValue);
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
			return 22;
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
		SetValueType(source.GetValueType());

	switch (source.TypeId) {
	case 18:
	{
		SetShortValue(Convert.ToInt16(((BooleanValue)source).GetFlag()));
		break;
	}
	case 20:
	{
		SetShortValue((Int16)((DecimalValue)source).btu());
		break;
	}
	case 3:
	{
		SetShortValue(((SByteVariant)source).GetValue());
		break;
	}
	case 22:
	{
		SetShortValue((Int16)((ShortVariant)source).GetShortValue());
		break;
	}
	case 17:
	{
		SetShortValue((Int16)((ShortValue)source).bba());
		break;
	}
	case 23:
	{
		SetShortValue((Int16)((Int64Variant)source).Value);
		break;
	}
	case 16:
	{
		SetShortValue(Convert.ToInt16(((EnumValue)source).GetEnum()));
		break;
	}
	case 7:
	{
		// An unsigned value above 32767 wraps here, so 40000 becomes -25536.
		SetShortValue((Int16)((UShortVariant)source).GetUShortValue());
		break;
	}
	case 5:
	{
		SetShortValue((Int16)((ByteValue)source).aot());
		break;
	}
	case 13:
	{
		SetShortValue((Int16)((UInt64Value)source).GetValue());
		break;
	}
	case 1:
	{
		SetShortValue((Int16)((NumericValue)source).GetValue());
		break;
	}
	case 0:
	{
		SetShortValue((Int16)((FloatValue)source).Value);
		break;
	}
	case 21:
	{
		SetShortValue((Int16)(int)((IntPtrVariant)source).Pointer);
		break;
	}
	case 14:
	{
		// Content passes through Convert.ToInt16, so a numeric string is parsed and an
		// out-of-range value throws.
		SetShortValue(Convert.ToInt16(((ObjectValue)source).Content));
		break;
	}
	default:
		// Source kinds without a case here, such as type 9, are rejected rather than converted.
		throw new ArgumentOutOfRangeException();
	}
	return this;
	}



}
