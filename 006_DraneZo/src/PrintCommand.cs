/*
 * Models a "CR" command with optional quality, gain and width parameters. ParseWidth reads them
 * from text in which each number precedes its letter, as in "CR2q300g5W". ApplyTo hands the values
 * to the render context's object, and ToString writes them back in q, g, w order.
 */
using System;
using System.Globalization;
using System.Text;

internal sealed class PrintCommand : ValueBase3
{
	/// <summary>
	/// A value of -1 means not set: ToString omits it, and ApplyTo skips it for all three fields.
	/// </summary>
	private int quality = -1;

	private int gain = -1;

	private int width = -1;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetPrefix()
	{
		return "CR";
	}

	public int GetQuality()
	{
		return quality;
	}

	public void SetQuality(int value)
	{
		quality = value;
	}

	public int GetGain()
	{
		return gain;
	}

	public void SetGain(int value)
	{
		gain = value;
	}

	public int GetWidth()
	{
		return width;
	}

	public void SetWidth(int value)
	{
		width = value;
	}

	public override int ParseWidth(string command)
	{
		// Drops the first two characters whatever they are. A command shorter than two characters
		// makes Substring throw.
		command = command.Substring(2);
		StringBuilder stringBuilder = new StringBuilder();
		char[] charArray = command.ToCharArray();
		for (int i = 0; i < charArray.Length; i++)
		{
			char c = charArray[i];
			if (char.IsLetter(c))
			{
				// Any letter flushes the digits collected so far and starts afresh, so unknown
				// letters discard their number. Digits after the last letter are never applied: in
				// "CR5q12" the 12 is lost.
				ApplyParameter(c, stringBuilder);
				stringBuilder = new StringBuilder();
			}
			else if (char.IsDigit(c) || c == '.')
			{
				// Other characters are skipped. A '.' is collected, so "1.5w" is read as 1.5 and
				// the fraction dropped.
				stringBuilder.Append(c);
			}
		}
		// Returns the width field even when the command set no W, so the result is -1 in that
		// case.
		return width;
	}

	public override void ApplyTo(RenderContext2 renderContext)
	{
		if (quality > -1)
		{
			// Quality 3 and values above 5 make no call.
			switch (quality)
			{
			case 5:
				renderContext.__naa54a89f045013730e6cedd7().__n26d70002e5d0b462e802cffb(bNonMonochrome: false);
				break;
			case 0:
				renderContext.__naa54a89f045013730e6cedd7().__n00297a030d676bc09c53c446();
				break;
			case 1:
				renderContext.__naa54a89f045013730e6cedd7().__n64a00ac53a9e4edac43ba8d0();
				break;
			case 2:
				renderContext.__naa54a89f045013730e6cedd7().__n4eca91ea62e67fd95c5cb61f();
				break;
			case 3:
				break;
			case 4:
				renderContext.__naa54a89f045013730e6cedd7().__n26d70002e5d0b462e802cffb(bNonMonochrome: true);
				break;
			}
		}
		// Gain is applied only in the range 0 to 32767.
		if (gain >= 0 && gain <= 32767)
		{
			renderContext.__naa54a89f045013730e6cedd7().__ndcf7ad72dfbede3b6fb46088(gain);
		}
		if (width > 0 && width <= 32767)
		{
			renderContext.__naa54a89f045013730e6cedd7().__n029cb9daa908fa1568b312ae(__n5514c7aa17a58222ba8d7ef4());
		}
	}

	private void ApplyParameter(char letter, StringBuilder digits)
	{
		if (digits.Length != 0)
		{
			if (letter == 'Q' || letter == 'q')
			{
				quality = ParseNumber(digits.ToString());
			}
			else if (letter == 'G' || letter == 'g')
			{
				gain = ParseNumber(digits.ToString());
			}
			else if (letter == 'W' || letter == 'w')
			{
				width = ParseNumber(digits.ToString());
			}
		}
	}

	private static int ParseNumber(string number)
	{
		// Parses with the invariant culture, so '.' is the decimal point. The cast truncates
		// toward zero ("2.9" gives 2), and checked makes values outside the int range throw
		// OverflowException. Text such as "1.2.3" throws FormatException.
		return checked((int)double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture));
	}

	public override string ToString()
	{
		// The output starts with ValueBase3.bmms before the prefix.
		StringBuilder stringBuilder = new StringBuilder(ValueBase3.bmms);
		stringBuilder.Append("CR");
		if (quality != -1)
		{
			stringBuilder.Append(quality);
			stringBuilder.Append('q');
		}
		if (gain != -1)
		{
			stringBuilder.Append(gain);
			stringBuilder.Append('g');
		}
		if (width != -1)
		{
			stringBuilder.Append(width);
			stringBuilder.Append('w');
		}
		// Only the last character is upper-cased. For example, quality 2 and width 300 give
		// "CR2q300W". With nothing set, the last character is the 'R' of "CR", which is already
		// upper case.
		var ch = stringBuilder[stringBuilder.Length - 1];
		stringBuilder.Replace(ch, char.ToUpper(ch), stringBuilder.Length - 1, 1);
		return stringBuilder.ToString();
	}
}
