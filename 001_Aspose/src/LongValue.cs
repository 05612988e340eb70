/*
 * Holds a variant value as an unsigned 32-bit number under type code 3 and converts other values
 * into it. Value2 unboxes .NET numbers, and AssignFrom reads the concrete variant chosen by the
 * source's agwz() code. Clone copies both the number and the agxa/agxb state.
 */
using System;

internal sealed class LongValue : VariantBase
{
	private uint number;

	public LongValue()
		: base(3)
	{
	}

	public uint Number()
	{
		return number;
	}

	public void Number(uint value)
	{
		number = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object Value3()
	{
		return Number();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void Value2(object value)
	{
		// Each boxed number is unboxed to its exact type before the cast, because casting a boxed
		// value straight to uint throws. In this unchecked cast a negative int wraps, so -1
		// becomes 4294967295. Floating values lose their fraction. All other types go through
		// Convert.ToUInt32, which throws when the value is out of range.
		if (value is short)
		{
			Number((uint)(short)value);
		}
		else if (value is int)
		{
			Number((uint)(int)value);
		}
		else if (value is long)
		{
			Number((uint)(long)value);
		}
		else if (value is ulong)
		{
			Number((uint)(ulong)value);
		}
		else if (value is float)
		{
			Number((uint)(float)value);
		}
		else if (value is double)
		{
			Number((uint)(double)value);
		}
		else
		{
			Number(Convert.ToUInt32(value));
		}
	}

	public override VariantBase Clone()
	{
		LongValue copy = new LongValue();
		copy.Number(number);
		copy.agxb(agxa());
		return copy;
	}

	public override VariantBase AssignFrom(VariantBase source)
	{
		// The agxa state is copied before the switch, so it has already been overwritten when an
		// unknown code throws.
		agxb(source.agxa());
		switch (source.agwz())
		{
		case 15:
			// Code 15 goes through Convert.ToByte, which throws for a number outside 0 to 255
			// instead of wrapping it.
			Number(Convert.ToByte(((bzt)source).admj()));
			break;
		case 3:
			Number(((LongValue)source).Number());
			break;
		case 12:
			Number((uint)((CellIndex)source).bcos());
			break;
		case 26:
			Number((uint)((Int16Value)source).GetValue());
			break;
		case 1:
			Number((uint)((ByteFlag)source).aqws());
			break;
		case 17:
			Number((uint)((ColorIndex)source).GetValue());
			break;
		case 16:
			Number((uint)((UInt16Variant)source).GetWord());
			break;
		case 13:
			Number((uint)((ByteCount)source).bjut());
			break;
		case 14:
			Number((uint)((LongCount)source).butu());
			break;
		case 19:
			Number(Convert.ToUInt32(((EnumHolder)source).kxm()));
			break;
		case 7:
			Number(Convert.ToUInt32(((NintHolder)source).GetValue()));
			break;
		case 0:
			Number((uint)(int)((NativeIntValue)source).Value());
			break;
		case 20:
			Number((uint)((NativeIntegerValue)source).Value());
			break;
		case 22:
			Number((uint)((LongRef)source).GetValue());
			break;
		case 8:
			Number((uint)((ShortRef)source).anoo());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
