/*
 * Writes the dictionary object that describes one font. WriteEntries classifies the current font's
 * lowercased full name into one of five families by substring tests and picks a style from its
 * bold and italic flags. A matched font is written under a name taken from StandardFontNames, and
 * an unmatched one under the name of its font file. The encoding entry comes from the
 * encodingProvider for the font family.
 */
using System;

internal sealed class FontEntryWriter : ContentNodeBase
{
	private ObjectWriter writer;

	private string name;

	private EncodingProvider encodingProvider;

	/// <summary>
	/// Rows are indexed by ClassifyFontName's result and columns by GetStyleIndex's result: 0
	/// plain, 1 bold, 2 italic, 3 bold italic. The last two rows hold a single name, so they ignore
	/// style.
	/// </summary>
	private static readonly string[][] StandardFontNames = new string[5][]
	{
		new string[4] { StringTable2.GetString(936879090), StringTable2.GetString(936628031), StringTable2.GetString(936696966), StringTable2.GetString(936697015) },
		new string[4] { StringTable2.GetString(936387054), StringTable2.GetString(936620236), StringTable2.GetString(936696610), StringTable2.GetString(936697047) },
		new string[4] { StringTable2.GetString(936696816), StringTable2.GetString(936696645), StringTable2.GetString(936696750), StringTable2.GetString(936696688) },
		new string[1] { StringTable2.GetString(936644213) },
		new string[1] { StringTable2.GetString(936697235) }
	};

	public FontEntryWriter(ObjectWriter writer, string name, EncodingProvider encodingProvider)
	{
		this.writer = writer;
		this.name = name;
		this.encodingProvider = encodingProvider;
	}

	protected internal override void WriteEntries()
	{
		// The style index is -1 exactly when the family index is -1, so the table lookup below
		// only happens with two valid indices.
		int styleIndex = GetStyleIndex(GetState());
		int familyIndex = GetFamilyIndex(GetState());
		DictionaryObject dictionary = writer.CreateDictionary(name);
		dictionary.Set(StringTable2.GetString(936656685), writer.CreateName(StringTable2.GetString(936650543)));
		// The subtype value written depends on whether the font matched one of the five families.
		if (familyIndex == -1)
		{
			dictionary.Set(StringTable2.GetString(936627509), writer.CreateName(StringTable2.GetString(936697142)));
		}
		else
		{
			dictionary.Set(StringTable2.GetString(936627509), writer.CreateName(StringTable2.GetString(936697206)));
		}
		dictionary.Set(StringTable2.GetString(936656783), writer.CreateName(name));
		if (familyIndex == -1)
		{
			// An unmatched font is described by the name of its own font file.
			dictionary.Set(StringTable2.GetString(936627854), writer.CreateName(GetState().GetState().GetFontFile().GetName()));
		}
		else
		{
			dictionary.Set(StringTable2.GetString(936627854), writer.CreateName(StandardFontNames[familyIndex][styleIndex]));
		}
		dictionary.Set(StringTable2.GetString(936789444), encodingProvider.GetEncoding(GetFamily(), EncodingDefaults.GetDefaultMode()));
		writer.WriteObject(dictionary);
	}

	protected internal override void ApplyContext(ICharFormatter formatter)
	{
	}

	/// <summary>
	/// Returns true when the lowercased full name contains one of the family substrings. Unlike
	/// ClassifyFontName, it checks only one of the two substrings for the last family, and it
	/// checks that one ignoring case.
	/// </summary>
	public static bool IsNonStandardFont(ScaledFont font)
	{
		string fontName = font.GetState().GetFullName().ToLower();
		if (-1 != fontName.IndexOf(StringTable2.GetString(936697566), StringComparison.Ordinal))
		{
			return true;
		}
		if (-1 != fontName.IndexOf(StringTable2.GetString(936697532), StringComparison.Ordinal))
		{
			return true;
		}
		if (-1 != fontName.IndexOf(StringTable2.GetString(936697487), StringComparison.Ordinal))
		{
			return true;
		}
		if (-1 != fontName.IndexOf(StringTable2.GetString(936697442), StringComparison.Ordinal))
		{
			return true;
		}
		return -1 != fontName.IndexOf(StringTable2.GetString(936625423), StringComparison.OrdinalIgnoreCase);
	}

	private static int GetFamilyIndex(FontProgram font)
	{
		return ClassifyFontName(font.GetState().GetFullName().ToLower());
	}

	/// <summary>
	/// The tests run in a fixed order and the first match wins, so a name that contains two family
	/// substrings gets the index of the earlier test. The returned indices do not follow the test
	/// order: the first test yields 1 and the third yields 0. The comparison is ordinal, so callers
	/// pass a lowercased name.
	/// </summary>
	public static int ClassifyFontName(string fontName)
	{
		if (-1 != fontName.IndexOf(StringTable2.GetString(936697566), StringComparison.Ordinal))
		{
			return 1;
		}
		if (-1 != fontName.IndexOf(StringTable2.GetString(936697532), StringComparison.Ordinal))
		{
			return 2;
		}
		if (-1 != fontName.IndexOf(StringTable2.GetString(936697487), StringComparison.Ordinal))
		{
			return 0;
		}
		if (-1 != fontName.IndexOf(StringTable2.GetString(936697442), StringComparison.Ordinal))
		{
			return 3;
		}
		if (-1 != fontName.IndexOf(StringTable2.GetString(936625423), StringComparison.Ordinal) || -1 != fontName.IndexOf(StringTable2.GetString(936625432), StringComparison.Ordinal))
		{
			return 4;
		}
		return -1;
	}

	/// <summary>
	/// Single-name families always return 0, and an unmatched font returns -1. Otherwise bold with
	/// italic gives 3, bold alone 1, italic alone 2, and neither 0.
	/// </summary>
	private static int GetStyleIndex(FontProgram font)
	{
		int familyIndex = GetFamilyIndex(font);
		if (familyIndex >= 0 && StandardFontNames[familyIndex].Length == 1)
		{
			return 0;
		}
		if (familyIndex < 0)
		{
			return -1;
		}
		if (font.GetState().IsBold())
		{
			if (font.GetState().IsItalic())
			{
				return 3;
			}
			return 1;
		}
		if (font.GetState().IsItalic())
		{
			return 2;
		}
		return 0;
	}
}
