/// <summary>
/// Holds a single signed byte as a variant with type code 17, converting other values into it.
/// Value2 accepts boxed numbers, Clone copies the byte together with the agxa/agxb state, and
/// AssignFrom reads from another variant chosen by its agwz code. Plain casts wrap out-of-range
/// integers in the default unchecked context (int 200 becomes -56), while the Convert.ToSByte paths
/// throw OverflowException instead.
/// </summary>
internal sealed class ColorIndex : VariantBase
{
	private sbyte value;

	public ColorIndex()
		: base(17)
	{
	}

	public sbyte GetValue()
	{
		return value;
	}

	public void SetValue(sbyte newValue)
	{
		value = newValue;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object Value3()
	{
		return GetValue();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void Value2(object newValue)
	{
		// Each integer type is cast directly and wraps; float and double truncate toward zero (3.9
		// becomes 3); anything else goes through Convert.ToSByte, which parses strings and throws
		// on out-of-range or unsupported input.
		if (newValue is byte)
		{
			SetValue((sbyte)(byte)newValue);
			return;
		}
		if (newValue is short)
		{
			SetValue((sbyte)(short)newValue);
			return;
		}
		if (newValue is int)
		{
			SetValue((sbyte)(int)newValue);
			return;
		}
		if (newValue is long)
		{
			SetValue((sbyte)(long)newValue);
			return;
		}
		if (newValue is ushort)
		{
			SetValue((sbyte)(ushort)newValue);
			return;
		}
		if (newValue is uint)
		{
			SetValue((sbyte)(uint)newValue);
			return;
		}
		if (newValue is ulong)
		{
			SetValue((sbyte)(ulong)newValue);
			return;
		}
		if (newValue is float)
		{
			SetValue((sbyte)(float)newValue);
			return;
		}
		if (newValue is double)
		{
			SetValue((sbyte)(double)newValue);
			return;
		}
		SetValue(System.Convert.ToSByte(newValue));
	}

	public override VariantBase Clone()
	{
		// The copy also takes the agxa/agxb state, so it matches this value in both parts.
		ColorIndex copy = new ColorIndex();
		copy.SetValue(value);
		copy.agxb(agxa());
		return copy;
	}

	public override VariantBase AssignFrom(VariantBase source)
	{
		// The agxa/agxb state is copied before the switch, so it has already changed when an
		// unknown code throws.
		agxb(source.agxa());
		switch ((int)source.agwz())
		{
		// Codes 15, 19 and 7 use Convert.ToSByte and throw OverflowException on out-of-range
		// values; the other cases cast and wrap.
		case 15:
			SetValue(System.Convert.ToSByte(((bzt)source).admj()));
			break;
		// Code 17 is the code this class passes to its base, so this copies from another
		// ColorIndex.
		case 17:
			SetValue(((ColorIndex)source).GetValue());
			break;
		case 19:
			SetValue(System.Convert.ToSByte(((EnumHolder)source).kxm()));
			break;
		case 12:
			SetValue((sbyte)((CellIndex)source).bcos());
			break;
		case 26:
			SetValue((sbyte)((Int16Value)source).GetValue());
			break;
		case 1:
			SetValue((sbyte)((ByteFlag)source).aqws());
			break;
		case 16:
			SetValue((sbyte)((UInt16Variant)source).GetWord());
			break;
		case 3:
			SetValue((sbyte)((LongValue)source).Number());
			break;
		case 13:
			SetValue((sbyte)((ByteCount)source).bjut());
			break;
		case 14:
			SetValue((sbyte)((LongCount)source).butu());
			break;
		case 7:
			SetValue(System.Convert.ToSByte(((NintHolder)source).GetValue()));
			break;
		case 0:
			// The native-int value is unboxed to IntPtr, then narrowed to int and then to sbyte.
			SetValue((sbyte)(int)(System.IntPtr)((NativeIntValue)source).Value());
			break;
		case 22:
			SetValue((sbyte)((LongRef)source).GetValue());
			break;
		case 8:
			SetValue((sbyte)((ShortRef)source).anoo());
			break;
		default:
			// Any code not listed above is rejected.
			throw new System.ArgumentOutOfRangeException();
		}
		return this;
	}
}
