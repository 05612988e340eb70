/*
 * A ValueBase variant that stores a 64-bit integer. Its Value setter converts common numeric
 * boxes, and CopyFrom converts from other variant kinds chosen by the type code that byl returns.
 */
using System;

internal sealed class LongVariant : ValueBase
{
	private long longValue;

	/// <summary>
	/// Passes type code 13 to the base. CopyFrom uses the same code to recognize another
	/// LongVariant as its source.
	/// </summary>
	public LongVariant()
		: base(13)
	{
	}

	public LongVariant(long initialValue)
		: this()
	{
		longValue = initialValue;
	}

	public long GetLong()
	{
		return longValue;
	}

	public void SetLong(long newValue)
	{
		longValue = newValue;
	}

	public override object Value
	{
		get
		{
			return GetLong();
		}
		// The casts are unchecked. A ulong above long.MaxValue wraps, so ulong.MaxValue becomes
		// -1, and float or double values truncate toward zero, so 2.9 gives 2 and -2.9 gives -2.
		// Every other type goes through Convert.ToInt64, which rounds midpoints to even and throws
		// on overflow or non-numeric input.
		set
		{
			if (value is ulong)
			{
				SetLong((long)(ulong)value);
			}
			else if (value is float)
			{
				SetLong((long)(float)value);
			}
			else if (value is double)
			{
				SetLong((long)(double)value);
			}
			else
			{
				SetLong(System.Convert.ToInt64(value));
			}
		}
	}

	public override ValueBase Clone()
	{
		LongVariant copy = new LongVariant();
		copy.SetLong(longValue);
		// Carries the source's mzk value over through byl, matching what CopyFrom does first.
		copy.byl(mzk());
		return copy;
	}

	public override ValueBase CopyFrom(ValueBase source)
	{
		// This runs before the type switch. A source with an unhandled code therefore throws
		// ArgumentOutOfRangeException after that value has already been copied, leaving the long
		// unchanged.
		byl(source.mzk());
		switch (source.byl())
		{
		case 15:
			SetLong((long)System.Convert.ToByte(((ByteVariant)source).eyb()));
			break;
		case 12:
			SetLong((long)((ByteValue)source).Value2());
			break;
		case 26:
			SetLong((long)((SizedValue)source).dyk());
			break;
		case 1:
			SetLong((long)((Int32Value)source).Value());
			break;
		case 17:
			SetLong((long)((SByteValue)source).ReadValue());
			break;
		case 16:
			SetLong((long)((UShortValue)source).GetValue());
			break;
		case 3:
			SetLong((long)((BranchTarget)source).gbt());
			break;
		case 13:
			SetLong(((LongVariant)source).GetLong());
			break;
		case 14:
			SetLong((long)((ByteArrayVariant)source).gbj());
			break;
		case 19:
			SetLong(System.Convert.ToInt64((object)((EnumSetting)source).abi()));
			break;
		case 7:
			SetLong(System.Convert.ToInt64(((ValueNode)source).ReadValue()));
			break;
		case 0:
			SetLong((long)((IntPtrValue)source).GetNativeValue());
			break;
		case 20:
			// The cast goes through ulong first, so the value is reinterpreted as unsigned and
			// then wrapped into long.
			SetLong((long)(ulong)((IdValue)source).Id());
			break;
		case 22:
			SetLong((long)((DecimsytaFennt)source).ecr());
			break;
		case 8:
			SetLong((long)((DoubleValueNode)source).NumberValue());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		// Returns this so the call can be chained or assigned.
		return this;
	}
}
