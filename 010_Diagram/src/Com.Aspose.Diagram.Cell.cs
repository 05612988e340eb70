/*
 * Character-valued property of kind 6 that copies from other property kinds by converting their
 * values to char.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Xml.XPath;

using Aspose.Diagram;

internal sealed class CharValue : PropertyValue
{
	private char value;

	public CharValue()
		: base(6)
	{
	}

	public char Value()
	{
		return this.value;
	}

	public void Value(char e)
	{
		this.value = e;
	}

	[SpecialName]
	public override object GetValue5()
	{
		return this.Value();
	}

	[SpecialName]
	public override void SetValue3(object e)
	{
		this.Value(Convert.ToChar(e));
	}

	public override PropertyValue CopyFrom(PropertyValue e)
	{
		// The jyr value is copied first, so it has already moved over when a conversion below
		// throws.
		this.jys(e.jyr());
		// Integer kinds use explicit casts that, in the default unchecked context, keep the low 16
		// bits, so 65601 becomes 'A' (65). Boxed kinds go through Convert.ToChar, which throws
		// OverflowException for numbers outside 0 to 65535. Unlisted kinds throw
		// ArgumentOutOfRangeException.
		switch (e.jyq())
		{
			case 15:
				this.Value(Convert.ToChar(((BooleanValue)e).GetValue2()));
				break;
			case 1:
				this.Value((char)((IndexedEntry)e).nva());
				break;
			case 13:
				this.Value((char)((IntegerValue)e).GetValue());
				break;
			case 26:
				this.Value((char)((ShortValueCell)e).Value());
				break;
			case 3:
				this.Value((char)((RowValue)e).GetValue());
				break;
			case 14:
				this.Value((char)((UInt64Value)e).GetRawValue2());
				break;
			case 16:
				this.Value((char)((UShortValue)e).GetValue());
				break;
			case 0:
				this.Value((char)(int)(IntPtr)((NativeIntValue)e).Value());
				break;
			case 20:
				this.Value((char)(uint)(UIntPtr)((NativeIntegerValue)e).BoxedValue2());
				break;
			case 7:
				this.Value(Convert.ToChar(((ObjectCarrier)e).GetPayload()));
				break;
			case 17:
				this.Value((char)((SByteValue)e).ReadValue());
				break;
			case 12:
				this.Value((char)((ShortField)e).GetValue());
				break;
			case 6:
				this.Value(((CharValue)e).Value());
				break;
			case 19:
				this.Value(Convert.ToChar(((EnumValueHolder)e).doi()));
				break;
			default:
				{
					throw new ArgumentOutOfRangeException();
				}
		}
		return this;
	}

	public override PropertyValue Clone()
	{
		// The clone copies the char and jyr, the same two parts that CopyFrom transfers.
		CharValue charValue = new CharValue();
		charValue.Value(value);
		charValue.jys(jyr());
		return charValue;
	}
}
