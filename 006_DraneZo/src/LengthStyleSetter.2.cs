/*
 * Parses a length string and writes it to a named float on an SVG element, either replacing the
 * current value or adding to it; for one particular name the element's width is updated as well.
 * Values shorter than three characters are rejected before any parsing.
 */
using System;

internal sealed class LengthStyleSetter : IAttributeSetter
{
	public void SetLengthProperty(string name, string value, ISvgElement c)
	{
		ArgumentGuard.NotNull(value, StringTable2.GetString2(2121080562));
		ArgumentGuard.NotNull(c, StringTable2.GetString2(2122294122));
		bool flag = value.Length < 3;
		if (flag)
		{
			throw new ArgumentException(StringTable2.GetString2(2121080545));
		}
		float num = LengthStyleSetter.ParseLength(c, value);
		bool flag2 = name == StringTable2.GetString2(2121217064);
		if (flag2)
		{
			c.SetWidth(num);
		}
		c.SetNamedFloat(name, num);
	}

	public void AddLengthProperty(string name, string value, ISvgElement c)
	{
		ArgumentGuard.NotNull(value, StringTable2.GetString2(2121077046));
		ArgumentGuard.NotNull(c, StringTable2.GetString2(2122294122));
		bool flag = value.Length < 3;
		if (flag)
		{
			throw new ArgumentException(StringTable2.GetString2(2121077029));
		}
		float num = LengthStyleSetter.ParseLength(c, value);
		// The parsed length is added to the current named value: a current 10 plus a parsed 2.5
		// stores 12.5.
		float num2 = c.GetNamedFloat(name);
		bool flag2 = name == StringTable2.GetString2(2121217064);
		if (flag2)
		{
			c.SetWidth(num2 + num);
		}
		c.SetNamedFloat(name, num2 + num);
	}

	private static float ParseLength(ISvgElement t, string value)
	{
		try
		{
			return LengthParser.Parse(value);
		}
		catch (ArgumentException)
		{
			// Fallback when LengthParser rejects the text: the last two characters are taken as a
			// unit suffix and the rest as the number, so "1.5ab" splits into "1.5" and "ab".
			// float.Parse uses the current culture.
			string s = value.Substring(startIndex: value.Length - 2);
			string text = value.Substring(0, value.Length - 2);
			float single;
			try
			{
				single = float.Parse(text);
			}
			catch (FormatException)
			{
				throw new ArgumentException(StringTable2.GetString2(2121077114));
			}
			bool flag = StringTable2.GetString2(2122290417) == s;
			float result;
			if (flag)
			{
				// One suffix scales by the measured width of a fixed string through the element's
				// filter, and the other scales by the size of a font found through that filter;
				// any other suffix throws.
				result = single * t.GetFilter().Measure(StringTable2.GetString2(2122171127)).Width;
			}
			else
			{
				bool flag2 = StringTable2.GetString2(2122290426) == s;
				if (!flag2)
				{
					throw new ArgumentException(StringTable2.GetString2(2121077174) + s);
				}
				result = single * FontFinder.Find(StringTable2.GetString2(2122293848), t.GetFilter()).GetSize();
			}
			return result;
		}
	}
}
