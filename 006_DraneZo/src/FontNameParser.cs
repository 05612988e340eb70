/// <summary>
/// Turns a font name into a family name and a FontStyle, then asks the FontConfiguration singleton
/// for a font of that family, size and style. Parse splits the name into words, takes out words
/// naming bold, italic or underline, joins the rest with a separator string and passes the result
/// through ResolveFamilyName, which swaps a few fixed names for others.
/// </summary>
internal sealed class FontNameParser
{
	public TextFont CreateFont(string name, float size)
	{
		ParsedFont obj = Parse(name);
		return FontConfiguration.GetInstance().etsr(obj.FamilyName, size, obj.Style);
	}

	private static ParsedFont Parse(string name)
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(name.Length);
		System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
		int i = 0;
		bool previousUpper = false;
		bool afterSeparator;
		// Non-letters become spaces, and an upper-case letter after a non-upper one, not first and
		// not just after a separator, starts a new word. "TimesNewRoman,Bold" becomes "Times New
		// Roman Bold", while a run of capitals such as "MS" stays together.
		for (afterSeparator = false; i < name.Length; i++)
		{
			char c = name[i];
			if (!char.IsLetter(c))
			{
				stringBuilder.Append(' ');
				afterSeparator = true;
				continue;
			}
			if (char.IsUpper(c) && !previousUpper && i != 0 && !afterSeparator)
			{
				stringBuilder.Append(' ');
			}
			stringBuilder.Append(c);
			previousUpper = char.IsUpper(c);
			afterSeparator = false;
		}
		string[] array = stringBuilder.ToString().Split(new char[1] { ' ' });
		fontStyle = System.Drawing.FontStyle.Regular;
		stringBuilder = new System.Text.StringBuilder();
		bool isStyleWord;
		for (int j = 0; j < array.Length; j++)
		{
			isStyleWord = false;
			string text = array[j].Trim();
			// Consecutive separators leave empty pieces, which are skipped.
			if (text.Length == 0)
			{
				continue;
			}
			// One word may set several flags, and any style word is left out of the family name.
			if (IsBold(text))
			{
				fontStyle |= System.Drawing.FontStyle.Bold;
				isStyleWord = true;
			}
			if (IsItalic(text))
			{
				fontStyle |= System.Drawing.FontStyle.Italic;
				isStyleWord = true;
			}
			if (IsUnderline(text))
			{
				fontStyle |= System.Drawing.FontStyle.Underline;
				isStyleWord = true;
			}
			if (!isStyleWord)
			{
				stringBuilder.Append((stringBuilder.Length == 0) ? text : (StringDecoder2.GetString(1580706615) + text));
			}
		}
		return new ParsedFont
		{
			FamilyName = ResolveFamilyName(stringBuilder.ToString()),
			Style = fontStyle
		};
	}

	private static bool IsBold(string word)
	{
		return word.ToUpper().Equals(StringDecoder2.GetString(1580728183));
	}

	private static bool IsItalic(string word)
	{
		word = word.ToUpper();
		return word.Equals(StringDecoder2.GetString(1580728072)) || word.Equals(StringDecoder2.GetString(1580728095));
	}

	private static bool IsUnderline(string word)
	{
		return word.ToUpper().Equals(StringDecoder2.GetString(1580728109));
	}

	/// <summary>
	/// Compares the upper-cased name against fixed keys and returns a replacement on a match; any
	/// other name comes back unchanged, with its original casing.
	/// </summary>
	public static string ResolveFamilyName(string name)
	{
		string upper = name.ToUpper();
		if (upper == StringDecoder2.GetString(1580728125) || upper == StringDecoder2.GetString(1580728118))
		{
			return StringDecoder2.GetString(1580728209);
		}
		if (upper == StringDecoder2.GetString(1580728298) || upper == StringDecoder2.GetString(1580728262))
		{
			return StringDecoder2.GetString(1580727311);
		}
		if (upper == StringDecoder2.GetString(1580728308) || upper == StringDecoder2.GetString(1580728197))
		{
			return StringDecoder2.GetString(1580728229);
		}
		if (upper == StringDecoder2.GetString(1580728276))
		{
			return StringDecoder2.GetString(1580727886);
		}
		return name;
	}

	private struct ParsedFont
	{
		public string FamilyName;

		public System.Drawing.FontStyle Style;
	}
}
