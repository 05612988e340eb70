/*
 * Parses an integer offset from a control token and, when visited, sets it on the context's image.
 */
using System;

internal sealed class OffsetControlWord : NumberFormatterBase
{
	private int offset = -1;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581197708);
	}

	public int GetValue()
	{
		return offset;
	}

	public void SetValue(int newValue)
	{
		offset = newValue;
	}

	public override int Parse(string token)
	{
		// Drops the first two characters and the last one, so an empty middle yields 0.
		string text = token.Substring(2, token.Length - 1 - 2);
		if (text.Length == 0)
		{
			offset = 0;
		}
		else
		{
			offset = int.Parse(text);
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		// The initial -1 means no offset was parsed, so nothing is set; values from 32768 up are
		// ignored too.
		if (offset > -1 && offset < 32768)
		{
			context.GetImage().SetOffset(offset);
		}
	}

	public override string ToString()
	{
		string text = NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197702).Replace(StringDecoder2.GetString(1580711850), offset.ToString());
		if (GetBytes() != null)
		{
			text += GetBytes().ToString();
		}
		return text;
	}
}
