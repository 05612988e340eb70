/*
 * An operand holding an integer that is parsed from a delimited token and applied as the blend
 * mode of a graphics context.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;
using System.Xml.XPath;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Text;

internal sealed class HexIntOperand : NumberFormatterBase
{
	public override int Parse(string token)
	{
		// Drops the first two characters and the last one, so a 6-character token keeps characters
		// 2 to 4. Text containing '.' is parsed as a float and truncated toward zero, so "3.7"
		// gives 3. Parse returns 0 in every case.
		string text = token.Substring(2, token.Length - 1 - 2);
		bool flag = text.IndexOf('.') > -1;
		if (flag)
		{
			this.value = (int)float.Parse(text, NumberFormatterBase.FormatProvider);
		}
		else
		{
			this.value = int.Parse(text);
		}
		return 0;
	}

	public override string ToString()
	{
		return NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581198138).Replace(StringDecoder2.GetString(1580711850), this.value.ToString());
	}

	public override void Accept(IGraphicsContext3 context)
	{
		context.GetBlend().SetMode(this.value);
	}

	public int GetValue()
	{
		return this.value;
	}

	public void SetValue(int newValue)
	{
		this.value = newValue;
	}

	[SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581198112);
	}

	private int value;
}
