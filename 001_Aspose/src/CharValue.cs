/*
 * Holds a single char value as a variant whose kind code, 6, is passed to the base constructor.
 * Reads and writes through the object-typed members box the char or convert with
 * System.Convert.ToChar. AssignFrom first copies the other variant's agxa value through agxb, then
 * converts the other variant's payload according to its kind code.
 */
using System;
using System.Data;
using System.Runtime;
using System.Security;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

internal sealed class CharValue : VariantBase
{
	private char charValue;

	public CharValue()
		: base(6)
	{
	}

	public char GetChar()
	{
		return charValue;
	}

	public void SetChar(char ch)
	{
		charValue = ch;
	}

	public override object Value3()
	{
		return GetChar();
	}

	public override void Value2(object value)
	{
		SetChar(System.Convert.ToChar(value));
	}

	public override VariantBase AssignFrom(VariantBase other)
	{
		this.agxb(other.agxa());
		// Kinds that use a plain (char) cast keep only the low 16 bits in the default unchecked
		// context, so 65601 becomes 'A' (65). Kinds 15, 7 and 19 go through Convert.ToChar, which
		// throws on out-of-range or unconvertible values.
		switch (other.agwz())
		{
			case 15:
				SetChar(System.Convert.ToChar(((bzt)(object)other).admj()));
				break;
			case 1:
				SetChar((char)((ByteFlag)(object)other).aqws());
				break;
			case 13:
				SetChar((char)((ByteCount)(object)other).bjut());
				break;
			case 26:
				SetChar((char)((Int16Value)(object)other).GetValue());
				break;
			case 3:
				SetChar((char)((LongValue)(object)other).avjn());
				break;
			case 14:
				SetChar((char)((LongCount)(object)other).butu());
				break;
			case 16:
				SetChar((char)((UInt16Variant)(object)other).GetWord());
				break;
			case 0:
				SetChar((char)(int)((NativeIntValue)(object)other).Value());
				break;
			case 20:
				SetChar((char)(uint)((amt)(object)other).uoo());
				break;
			case 7:
				SetChar(System.Convert.ToChar(((NintHolder)(object)other).aeqv()));
				break;
			case 17:
				SetChar((char)((ColorIndex)(object)other).bmyh());
				break;
			case 12:
				SetChar((char)((CellIndex)(object)other).bcos());
				break;
			case 6:
				SetChar(((CharValue)(object)other).GetChar());
				break;
			case 19:
				SetChar(System.Convert.ToChar((object)((EnumHolder)(object)other).kxm()));
				break;
			default:
				// Throws for any kind code not listed, after agxb has already been applied to this
				// instance.
				throw new System.ArgumentOutOfRangeException();
		}
		return this;
	}

	/// <summary>
	/// Gives a new independent instance with the same char and the same agxa value.
	/// </summary>
	public override VariantBase Clone()
	{
		CharValue copy = new CharValue();
		copy.SetChar(charValue);
		copy.agxb(agxa());
		return copy;
	}
}
