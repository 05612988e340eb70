/*
 * Static helpers that map text to Aspose.Cells enum values case-insensitively, by lowercasing the
 * input and comparing it with table strings.
 */
using System;
using Aspose.Cells;

internal sealed class TextParsers
{
	public TextParsers()
	{
	}

	/// <summary>
	/// Two recognised values give LeftToRight or RightToLeft, and any other text falls back to
	/// Context; a null text throws at ToLower.
	/// </summary>
	internal static TextDirectionType ParseTextDirection(string text)
	{
		string a = text.ToLower();
		if (a == StringTable.GetString(-301264299))
		{
			return TextDirectionType.LeftToRight;
		}
		if (a == StringTable.GetString(-301264999))
		{
			return TextDirectionType.RightToLeft;
		}
		return TextDirectionType.Context;
	}

	/// <summary>
	/// Narrows the candidates by length, and for length 6 also by first character, before comparing
	/// strings. Two different length-6 strings both map to Center, and any unmatched text returns
	/// Right, the same result as the length-5 match.
	/// </summary>
	internal static TextAlignmentType ParseAlignment(string type)
	{
		string text = type.ToLower();
		if (text != null)
		{
			if (text.Length == 6)
			{
				char c = text[0];
				if (c != 'b')
				{
					if (c != 'c')
					{
						if (c == 'm')
						{
							if (text == StringTable.GetString(-301253055))
							{
								return TextAlignmentType.Center;
							}
						}
					}
					else if (text == StringTable.GetString(-301417452))
					{
						return TextAlignmentType.Center;
					}
				}
				else if (text == StringTable.GetString(-301364608))
				{
					return TextAlignmentType.Bottom;
				}
			}
			else if (text.Length != 4)
			{
				if (text.Length == 5)
				{
					if (text == StringTable.GetString(-301364588))
					{
						return TextAlignmentType.Right;
					}
				}
				else if (text.Length == 7)
				{
					if (text == StringTable.GetString(-301253104))
					{
						return TextAlignmentType.Justify;
					}
				}
				else if (text.Length == 3 && text == StringTable.GetString(-301364578))
				{
					return TextAlignmentType.Top;
				}
			}
			else if (text == StringTable.GetString(-301364575))
			{
				return TextAlignmentType.Left;
			}
		}
		return TextAlignmentType.Right;
	}
}
