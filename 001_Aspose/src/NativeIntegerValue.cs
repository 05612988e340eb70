/*
 * Variant of type code 20 that holds a native unsigned integer. AssignFrom converts from this code
 * and ten other type codes, and Clone copies the value together with the agxa() state.
 */
using System;

internal sealed class NativeIntegerValue : VariantBase
{
	private nuint storedValue;

	public NativeIntegerValue()
		: base(20)
	{
	}

	public nuint Value()
	{
		return storedValue;
	}

	public void Value(nuint newValue)
	{
		storedValue = newValue;
	}

	public override VariantBase Clone()
	{
		NativeIntegerValue copy = new NativeIntegerValue();
		copy.Value(storedValue);
		copy.agxb(agxa());
		return copy;
	}

	public override object Value3()
	{
		return Value();
	}

	public override void Value2(object newValue)
	{
		Value((nuint)newValue);
	}

	public override VariantBase AssignFrom(VariantBase other)
	{
		// The agxa() state is copied before the switch, so an unlisted code throws
		// ArgumentOutOfRangeException after that state has already changed.
		agxb(other.agxa());
		switch (other.agwz())
		{
		case 20:
			Value(((NativeIntegerValue)other).Value());
			break;
		case 12:
			// Going through uint first turns -1 into 4294967295 rather than the largest nuint.
			Value((nuint)(uint)((CellIndex)other).bcos());
			break;
		case 1:
			Value((nuint)((ByteFlag)other).aqws());
			break;
		case 16:
			Value((nuint)((UInt16Variant)other).GetWord());
			break;
		case 3:
			Value(((LongValue)other).Number());
			break;
		case 13:
			Value((nuint)((ByteCount)other).bjut());
			break;
		case 14:
			Value((nuint)((LongCount)other).butu());
			break;
		case 7:
			Value((nuint)((NintHolder)other).GetValue());
			break;
		case 22:
			Value((nuint)((LongRef)other).GetValue());
			break;
		case 19:
			// Convert.ToUInt64 throws OverflowException for a negative value.
			Value(new UIntPtr(Convert.ToUInt64(((EnumHolder)other).kxm())));
			break;
		case 8:
			Value((nuint)((ShortRef)other).anoo());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
