/*
 * Parses a signed level and its flag from a control token, then clamps the level and applies it to
 * the visiting context's font state, marked raised only for positive levels.
 */
using System;

internal sealed class SignedLevelControlWord : FlaggedTextBase
{
	private int level;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581197775);
	}

	public int GetValue()
	{
		return level;
	}

	public void SetValue(int newValue)
	{
		level = newValue;
	}

	public override int Parse(string token)
	{
		ParseFlag(token);
		string text = token.Substring(2, token.Length - 1 - 2);
		if (text.Length == 0)
		{
			level = 0;
		}
		else
		{
			// If a plus sign appears, a decoded substring is removed before parsing.
			if (text.IndexOf('+') > -1)
			{
				text = text.Replace(StringDecoder2.GetString(1580665414), string.Empty);
			}
			level = int.Parse(text);
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
		// Clamps to -7..7 and stores the result, so 12 becomes 7 and a later ToString shows 7;
		// zero counts as not raised.
		if (level < -7)
		{
			level = -7;
		}
		else if (level > 7)
		{
			level = 7;
		}
		if (level > 0)
		{
			context.GetFontState().SetRaised(true, Flag);
		}
		else
		{
			context.GetFontState().SetRaised(false, Flag);
		}
		context.GetFontState().SetLevel(level, GetEnabled());
	}

	public override string ToString()
	{
		string result = NumberFormatterBase.DefaultLabel + StringDecoder2.GetString(1581197761).Replace(StringDecoder2.GetString(1580711850), level.ToString());
		return AppendFlag(result);
	}
}
