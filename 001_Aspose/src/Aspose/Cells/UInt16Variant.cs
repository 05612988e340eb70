/*
 * Holds one ushort within the VariantBase scheme and converts boxed numbers and other variants
 * into it. The 16 passed to the base constructor is the same number that AssignFrom matches when
 * it reads another UInt16Variant.
 */
using System;
using System.Runtime.CompilerServices;

namespace Aspose.Cells;

internal sealed class UInt16Variant : VariantBase
{
	private ushort value;

	public UInt16Variant()
		: base(16)
	{
	}

	public ushort GetWord()
	{
		return value;
	}

	public void SetWord(ushort word)
	{
		value = word;
	}

	[SpecialName]
	public override object Value3()
	{
		return GetWord();
	}

	[SpecialName]
	public override void Value2(object newValue)
	{
		// In the default unchecked context, the listed types are cast and keep their low 16 bits,
		// so int 65537 becomes 1 and -1 becomes 65535. Float and double values truncate toward
		// zero, so 3.9 gives 3. Other types, such as byte or string, go through Convert.ToUInt16,
		// which throws on out-of-range values.
		if (newValue is short)
		{
			SetWord((ushort)(short)newValue);
		}
		else if (newValue is int)
		{
			SetWord((ushort)(int)newValue);
		}
		else if (newValue is long)
		{
			SetWord((ushort)(long)newValue);
		}
		else if (newValue is uint)
		{
			SetWord((ushort)(uint)newValue);
		}
		else if (newValue is ulong)
		{
			SetWord((ushort)(ulong)newValue);
		}
		else if (newValue is float)
		{
			SetWord((ushort)(float)newValue);
		}
		else if (newValue is double)
		{
			SetWord((ushort)(double)newValue);
		}
		else
		{
			SetWord(Convert.ToUInt16(newValue));
		}
	}

	public override VariantBase Clone()
	{
		UInt16Variant copy = new UInt16Variant();
		copy.SetWord(value);
		// Also copies agxa through agxb, so the clone matches this instance in more than the
		// value.
		copy.agxb(agxa());
		return copy;
	}

	public override VariantBase AssignFrom(VariantBase source)
	{
		// agxa is copied before the type switch, so an unknown agwz() code throws
		// ArgumentOutOfRangeException after this instance has already changed.
		this.agxb(source.agxa());
		switch (source.agwz())
		{
		case 15:
			// Cases 15, 19 and 7 convert through Convert and throw on out-of-range values; the
			// other cases narrow with plain casts.
			SetWord((ushort)Convert.ToByte((object)((ByteVariant)source).admj()));
			break;
		case 12:
			SetWord((ushort)((CellIndex)source).bcos());
			break;
		case 26:
			SetWord((ushort)((Int16Value)source).GetValue());
			break;
		case 1:
			SetWord((ushort)((ByteFlag)source).aqws());
			break;
		case 17:
			SetWord((ushort)((ColorIndex)source).bmyh());
			break;
		case 16:
			SetWord(((UInt16Variant)source).GetWord());
			break;
		case 3:
			SetWord((ushort)((LongValue)source).avjn());
			break;
		case 13:
			SetWord((ushort)((ByteCount)source).bjut());
			break;
		case 14:
			SetWord((ushort)((LongCount)source).butu());
			break;
		case 19:
			SetWord(Convert.ToUInt16((object)((EnumHolder)source).kxm()));
			break;
		case 7:
			SetWord(Convert.ToUInt16(((NintHolder)source).aeqv()));
			break;
		case 0:
			SetWord((ushort)(int)((NativeIntValue)source).Value());
			break;
		case 20:
			SetWord((ushort)(uint)((NativeUIntValue)source).uoo());
			break;
		case 22:
			SetWord((ushort)((LongRef)source).azar());
			break;
		case 8:
			SetWord((ushort)((ShortRef)source).anoo());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
