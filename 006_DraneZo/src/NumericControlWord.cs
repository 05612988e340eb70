/*
 * Holds one integer parsed from a control token, writes it to the shadow state of a visiting
 * context, and formats it back through a decoded template.
 */
using System;

internal sealed class NumericControlWord : NumberFormatterBase
{
	private int value;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581200709);
	}

	public int GetValue()
	{
		return value;
	}

	public void SetValue(int newValue)
	{
		value = newValue;
	}

	public override int Parse(string token)
	{
		// A length of 3 means no digits and gives 0; otherwise the characters between the first
		// two and the last one are parsed.
		if (token.Length == 3)
		{
			value = 0;
		}
		else
		{
			value = int.Parse(token.Substring(2, token.Length - 1 - 2));
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		IStreamState state = context.GetShadow();
		state.SetValue(value);
	}

	public override string ToString()
	{
		string text = NumberFormatterBase.DefaultLabel;
		string text2 = StringDecoder2.GetString(1581200735);
		string oldValue = StringDecoder2.GetString(1580711850);
		return text + text2.Replace(oldValue, value.ToString());
	}
}
