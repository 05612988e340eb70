/*
 * Translates between BorderStyle values and two sets of names fetched from StringTable5. ToPdfName
 * gives one form and ToAlternateName gives another, and both throw NotSupportedException for any
 * value outside the five listed. FromPdfName goes the other way: it accepts the single letters B,
 * D, I, S and U as well as table strings, and falls back to Solid rather than throwing.
 */
using DraneZo.Annotations;

internal sealed class BorderStyleConverter
{
	public static string ToPdfName(BorderStyle style)
	{
		switch (style)
		{
		case BorderStyle.Solid:
			return StringTable5.Lookup(-844883875);
		case BorderStyle.Dashed:
			return StringTable5.Lookup(-844728932);
		case BorderStyle.Beveled:
			return StringTable5.Lookup(-844735383);
		case BorderStyle.Inset:
			return StringTable5.Lookup(-844737606);
		case BorderStyle.Underline:
			return StringTable5.Lookup(-844883859);
		default:
			throw new System.NotSupportedException(StringTable5.Lookup(-844188936));
		}
	}

	/// <summary>
	/// Uses the same table keys that FromPdfName compares against.
	/// </summary>
	public static string ToAlternateName(BorderStyle style)
	{
		switch (style)
		{
		case BorderStyle.Solid:
			return StringTable5.Lookup(-844740309);
		case BorderStyle.Dashed:
			return StringTable5.Lookup(-844985202);
		case BorderStyle.Beveled:
			return StringTable5.Lookup(-844186409);
		case BorderStyle.Inset:
			return StringTable5.Lookup(-844740139);
		case BorderStyle.Underline:
			return StringTable5.Lookup(-844748523);
		default:
			throw new System.NotSupportedException(StringTable5.Lookup(-844188936));
		}
	}

	/// <summary>
	/// Switching on length first means each candidate is compared against at most one table string,
	/// split by first letter for length five. A null, empty or unmatched name falls through.
	/// </summary>
	public static BorderStyle FromPdfName(string styleName)
	{
		if (styleName != null)
		{
			switch (styleName.Length)
			{
			case 1:
				switch (styleName[0])
				{
				case 'B':
					return BorderStyle.Beveled;
				case 'D':
					return BorderStyle.Dashed;
				case 'I':
					return BorderStyle.Inset;
				case 'S':
					return BorderStyle.Solid;
				case 'U':
					return BorderStyle.Underline;
				}
				break;
			case 4:
				if (styleName == StringTable5.Lookup(-844985202))
				{
					return BorderStyle.Dashed;
				}
				break;
			case 5:
				if (styleName[0] == 'i')
				{
					if (styleName == StringTable5.Lookup(-844740139))
					{
						return BorderStyle.Inset;
					}
				}
				else if (styleName[0] == 's' && styleName == StringTable5.Lookup(-844740309))
				{
					return BorderStyle.Solid;
				}
				break;
			case 8:
				if (styleName == StringTable5.Lookup(-844186409))
				{
					return BorderStyle.Beveled;
				}
				break;
			case 9:
				if (styleName == StringTable5.Lookup(-844748523))
				{
					return BorderStyle.Underline;
				}
				break;
			}
		}
		// Unknown input is not an error here. It silently becomes Solid, so a caller can't tell a
		// real Solid from a bad name.
		return BorderStyle.Solid;
	}
}
