/*
 * Parses and prints a tabs tag made of numbers, each followed by a unit letter (f, s, t, u, a),
 * with -10 marking a value that is unset. Parse fills the fields. WriteTo applies the unit and
 * attr values to a render context and adds the tag to its list. ToString rebuilds the text from
 * whatever fields are set.
 */
using System.Text;

internal sealed class SpanTag : ValueBase3
{
	private int frameCount = -10;

	private int secondCount = -10;

	private int tickCount = -10;

	private int attrValue = -10;

	private int unitValue = -10;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetPrefix()
	{
		return "tabs";
	}

	public int GetFrameCount()
	{
		return frameCount;
	}

	public void SetFrameCount(int value)
	{
		frameCount = value;
	}

	public int GetTickCount()
	{
		return tickCount;
	}

	public void SetTickCount(int value)
	{
		tickCount = value;
	}

	public int GetSecondCount()
	{
		return secondCount;
	}

	public void SetSecondCount(int value)
	{
		secondCount = value;
	}

	public int GetAttrValue()
	{
		return attrValue;
	}

	public void SetAttrValue(int value)
	{
		attrValue = value;
	}

	public override int Parse(string text)
	{
		// The first two characters are dropped before scanning. After that, any character that is
		// neither letter nor digit is skipped, so a minus sign is lost and a "-3u" part sets
		// unitValue to 3.
		text = text.Substring(2);
		StringBuilder stringBuilder = new StringBuilder();
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			char c = array[i];
			if (char.IsLetter(c))
			{
				// A letter closes the digits gathered so far. Digits after the last letter are
				// never applied, and a letter with no digits changes nothing.
				ApplyValue(c, stringBuilder);
				stringBuilder = new StringBuilder();
			}
			else if (char.IsDigit(c))
			{
				stringBuilder.Append(c);
			}
		}
		return 0;
	}

	public override void WriteTo(RenderContext2 context)
	{
		if (unitValue == -3 || unitValue == 1 || unitValue == 3)
		{
			ColorProfile colorProfile = LutCodec.CreateDefault(unitValue);
			context.SetColorProfile(colorProfile);
		}
		context.GetTags().Add(this);
		if (attrValue != -10)
		{
			context.SetAttrValue(attrValue);
		}
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder(ValueBase3.Start);
		stringBuilder.Append("tabs");
		if (frameCount != -10)
		{
			stringBuilder.Append(frameCount);
			stringBuilder.Append('f');
		}
		if (secondCount != -10)
		{
			stringBuilder.Append(secondCount);
			stringBuilder.Append('s');
		}
		if (tickCount != -10)
		{
			stringBuilder.Append(tickCount);
			stringBuilder.Append('t');
		}
		if (attrValue != -10)
		{
			stringBuilder.Append(attrValue);
			stringBuilder.Append('a');
		}
		if (unitValue != -10)
		{
			stringBuilder.Append(unitValue);
			stringBuilder.Append('U');
		}
		// Only the final unit letter is uppercased, so frame 5 and second 2 give Start +
		// "tabs5f2S".
		char c = stringBuilder[stringBuilder.Length - 1];
		if (char.IsLower(c))
		{
			stringBuilder.Replace(c, char.ToUpper(c), stringBuilder.Length - 1, 1);
		}
		return stringBuilder.ToString();
	}

	private void ApplyValue(char letter, StringBuilder digits)
	{
		if (digits.Length == 0)
		{
			return;
		}
		if (letter == 'F' || letter == 'f')
		{
			frameCount = int.Parse(digits.ToString());
		}
		else if (letter == 'S' || letter == 's')
		{
			secondCount = int.Parse(digits.ToString());
		}
		else if (letter == 'T' || letter == 't')
		{
			tickCount = int.Parse(digits.ToString());
		}
		else if (letter == 'U' || letter == 'u')
		{
			unitValue = int.Parse(digits.ToString());
		}
		else if (letter == 'A' || letter == 'a')
		{
			attrValue = int.Parse(digits.ToString());
			// Any attr value above 1 is stored as 0.
			if (attrValue > 1)
			{
				attrValue = 0;
			}
		}
	}
}
