/*
 * Maps a font's family and style to a substitute font name. The static constructor fills a table
 * from lookup keys to names, a set of recognised families and a default family. ResolveFont tries
 * the caller's overrides first, then the table, then a chain of style fallbacks. It returns the
 * result wrapped in a FlaggedName whose mark records two of those fallbacks. BuildKey forms the
 * styled keys by appending a bold suffix and an italic suffix to the family name.
 */
using System.Collections;
using System.Drawing;

internal sealed class FontFallbackTable
{
	private FontFallbackTable()
	{
	}

	/// <summary>
	/// Hashtable.Add throws on a duplicate key, so every key in both tables must be distinct.
	/// Otherwise the type fails to initialise, and every later use of the class throws.
	/// </summary>
	static FontFallbackTable()
	{
		// The default family string is itself a key in both tables, so a regular-style lookup for
		// an unknown family finds an entry.
		defaultFamily = StringTable.Get(-301358822);
		// Each entry maps a lookup key to a substitute name. A few entries use the same table
		// string on both sides, so that key maps to itself.
		fontMap = new Hashtable();
		fontMap.Add(StringTable.Get(-301251420), StringTable.Get(-301251454));
		fontMap.Add(StringTable.Get(-301251349), StringTable.Get(-301251363));
		fontMap.Add(StringTable.Get(-301251386), StringTable.Get(-301251542));
		fontMap.Add(StringTable.Get(-301251565), StringTable.Get(-301251462));
		fontMap.Add(StringTable.Get(-301251485), StringTable.Get(-301251512));
		fontMap.Add(StringTable.Get(-301358822), StringTable.Get(-301251151));
		fontMap.Add(StringTable.Get(-301251174), StringTable.Get(-301251191));
		fontMap.Add(StringTable.Get(-301251086), StringTable.Get(-301251110));
		fontMap.Add(StringTable.Get(-301251133), StringTable.Get(-301251280));
		fontMap.Add(StringTable.Get(-301251303), StringTable.Get(-301251318));
		fontMap.Add(StringTable.Get(-301251213), StringTable.Get(-301251225));
		fontMap.Add(StringTable.Get(-301251256), StringTable.Get(-301245771));
		fontMap.Add(StringTable.Get(-301245794), StringTable.Get(-301245824));
		fontMap.Add(StringTable.Get(-301245719), StringTable.Get(-301245734));
		fontMap.Add(StringTable.Get(-301245757), StringTable.Get(-301245897));
		fontMap.Add(StringTable.Get(-301245928), StringTable.Get(-301245947));
		fontMap.Add(StringTable.Get(-301245842), StringTable.Get(-301245872));
		fontMap.Add(StringTable.Get(-301245511), StringTable.Get(-301245542));
		fontMap.Add(StringTable.Get(-301245565), StringTable.Get(-301245443));
		fontMap.Add(StringTable.Get(-301239191), StringTable.Get(-301245466));
		fontMap.Add(StringTable.Get(-301245489), StringTable.Get(-301245636));
		fontMap.Add(StringTable.Get(-301245659), StringTable.Get(-301245693));
		fontMap.Add(StringTable.Get(-301245580), StringTable.Get(-301245601));
		fontMap.Add(StringTable.Get(-301245632), StringTable.Get(-301245632));
		fontMap.Add(StringTable.Get(-301246295), StringTable.Get(-301246319));
		fontMap.Add(StringTable.Get(-301246214), StringTable.Get(-301246228));
		fontMap.Add(StringTable.Get(-301246251), StringTable.Get(-301246410));
		fontMap.Add(StringTable.Get(-301246433), StringTable.Get(-301246461));
		fontMap.Add(StringTable.Get(-301246348), StringTable.Get(-301246381));
		fontMap.Add(StringTable.Get(-301246396), StringTable.Get(-301246047));
		fontMap.Add(StringTable.Get(-301246070), StringTable.Get(-301245956));
		fontMap.Add(StringTable.Get(-301245979), StringTable.Get(-301245979));
		fontMap.Add(StringTable.Get(-301246002), StringTable.Get(-301246002));
		fontMap.Add(StringTable.Get(-301246153), StringTable.Get(-301246153));
		fontMap.Add(StringTable.Get(-301246184), StringTable.Get(-301246206));
		fontMap.Add(StringTable.Get(-301246101), StringTable.Get(-301246115));
		fontMap.Add(StringTable.Get(-301246138), StringTable.Get(-301244760));
		fontMap.Add(StringTable.Get(-301244783), StringTable.Get(-301244677));
		fontMap.Add(StringTable.Get(-301244692), StringTable.Get(-301244707));
		fontMap.Add(StringTable.Get(-301239073), StringTable.Get(-301244730));
		fontMap.Add(StringTable.Get(-301431080), StringTable.Get(-301244881));
		fontMap.Add(StringTable.Get(-301244912), StringTable.Get(-301244803));
		fontMap.Add(StringTable.Get(-301244826), StringTable.Get(-301244860));
		fontMap.Add(StringTable.Get(-301244499), StringTable.Get(-301244536));
		fontMap.Add(StringTable.Get(-301244431), StringTable.Get(-301244442));
		fontMap.Add(StringTable.Get(-301244465), StringTable.Get(-301244637));
		fontMap.Add(StringTable.Get(-301244652), StringTable.Get(-301244558));
		fontMap.Add(StringTable.Get(-301244581), StringTable.Get(-301244594));
		fontMap.Add(StringTable.Get(-301245257), StringTable.Get(-301245296));
		fontMap.Add(StringTable.Get(-301245191), StringTable.Get(-301245229));
		fontMap.Add(StringTable.Get(-301245244), StringTable.Get(-301245408));
		fontMap.Add(StringTable.Get(-301413120), StringTable.Get(-301245431));
		// Used only as a set: every value is null and ResolveFont only asks ContainsKey, always
		// with the bare family name.
		knownFamilies = new Hashtable();
		knownFamilies.Add(StringTable.Get(-301251420), null);
		knownFamilies.Add(StringTable.Get(-301251349), null);
		knownFamilies.Add(StringTable.Get(-301251386), null);
		knownFamilies.Add(StringTable.Get(-301358822), null);
		knownFamilies.Add(StringTable.Get(-301251303), null);
		knownFamilies.Add(StringTable.Get(-301245719), null);
		knownFamilies.Add(StringTable.Get(-301245511), null);
		knownFamilies.Add(StringTable.Get(-301245565), null);
		knownFamilies.Add(StringTable.Get(-301239191), null);
		knownFamilies.Add(StringTable.Get(-301245632), null);
		knownFamilies.Add(StringTable.Get(-301246295), null);
		knownFamilies.Add(StringTable.Get(-301246214), null);
		knownFamilies.Add(StringTable.Get(-301246251), null);
		knownFamilies.Add(StringTable.Get(-301246433), null);
		knownFamilies.Add(StringTable.Get(-301246070), null);
		knownFamilies.Add(StringTable.Get(-301245979), null);
		knownFamilies.Add(StringTable.Get(-301246002), null);
		knownFamilies.Add(StringTable.Get(-301246153), null);
		knownFamilies.Add(StringTable.Get(-301246184), null);
		knownFamilies.Add(StringTable.Get(-301246101), null);
		knownFamilies.Add(StringTable.Get(-301246138), null);
		knownFamilies.Add(StringTable.Get(-301244783), null);
		knownFamilies.Add(StringTable.Get(-301244692), null);
		knownFamilies.Add(StringTable.Get(-301239073), null);
		knownFamilies.Add(StringTable.Get(-301431080), null);
		knownFamilies.Add(StringTable.Get(-301245326), null);
		knownFamilies.Add(StringTable.Get(-301245332), null);
		knownFamilies.Add(StringTable.Get(-301244581), null);
		knownFamilies.Add(StringTable.Get(-301245257), null);
		knownFamilies.Add(StringTable.Get(-301413120), null);
	}

	/// <summary>
	/// Returns the first hit in this order: overrides by styled key, then fontMap by styled key,
	/// then the fallback chain on the font's own family. For the fontMap step, families not in
	/// knownFamilies use the default family instead. If nothing matches, the FlaggedName wraps
	/// null.
	/// </summary>
	internal static FlaggedName ResolveFont(Hashtable overrides, MeasuredFont font)
	{
		string mapped = null;
		string key;
		System.Drawing.FontStyle style = font.GetStyle();
		string familyName = font.GetFamilyName();
		key = BuildKey(familyName, style);
		// overrides is indexed directly, so a null table throws. A missing key yields null from
		// the Hashtable indexer and moves on to fontMap.
		mapped = (string)overrides[key];
		if (mapped != null)
		{
			return new FlaggedName(mapped);
		}
		// For a family not in knownFamilies the style is kept but the family becomes the default
		// one. The fallbacks below still use the font's own family name.
		if (!knownFamilies.ContainsKey(familyName))
		{
			key = BuildKey(defaultFamily, style);
		}
		mapped = (string)fontMap[key];
		if (mapped != null)
		{
			return new FlaggedName(mapped);
		}
		// isItalic becomes the FlaggedName mark. It is set when a bold-italic font is served by
		// its italic-only entry, or when a bold font is served by the unstyled family entry.
		bool isItalic = false;
		// A bold-italic font tries the italic-only key first and then the bold-only key.
		if (font.IsBold() && font.IsItalic())
		{
			key = BuildKey(familyName, FontStyle.Italic);
			mapped = (string)fontMap[key];
			if (mapped != null)
			{
				isItalic = true;
			}
			else
			{
				key = BuildKey(familyName, FontStyle.Bold);
				mapped = (string)fontMap[key];
			}
		}
		// The bare family name equals BuildKey's result for a regular style.
		if (mapped == null)
		{
			mapped = (string)fontMap[familyName];
			if (font.IsBold() && mapped != null)
			{
				isItalic = true;
			}
		}
		// The last three steps try the bold, italic and bold-italic keys in turn, so even a
		// regular font can fall back to a styled entry. Hits here leave the mark false.
		if (mapped == null)
		{
			key = BuildKey(familyName, FontStyle.Bold);
			mapped = (string)fontMap[key];
		}
		if (mapped == null)
		{
			key = BuildKey(familyName, FontStyle.Italic);
			mapped = (string)fontMap[key];
		}
		if (mapped == null)
		{
			key = BuildKey(familyName, FontStyle.Bold | FontStyle.Italic);
			mapped = (string)fontMap[key];
		}
		FlaggedName bGIFont = new FlaggedName(mapped);
		bGIFont.SetMarked(isItalic);
		return bGIFont;
	}

	/// <summary>
	/// Appends the bold suffix before the italic suffix, so the order is fixed: family F with both
	/// flags gives F, then the bold table string, then the italic one. A regular style returns F
	/// unchanged, and other style bits such as underline are ignored.
	/// </summary>
	private static string BuildKey(string familyName, System.Drawing.FontStyle style)
	{
		string text = familyName;
		if ((style & FontStyle.Bold) != FontStyle.Regular)
		{
			text += StringTable.Get(-301245361);
		}
		if ((style & FontStyle.Italic) != FontStyle.Regular)
		{
			text += StringTable.Get(-301244997);
		}
		return text;
	}

	/// <summary>
	/// Filled once in the static constructor and only read afterwards.
	/// </summary>
	private static readonly Hashtable fontMap;

	private static readonly Hashtable knownFamilies;

	/// <summary>
	/// Used in place of families absent from knownFamilies when forming the first fontMap key.
	/// </summary>
	private static readonly string defaultFamily;
}
