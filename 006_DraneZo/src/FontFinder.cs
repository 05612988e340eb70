/*
 * Configuration entry that maps a requested font name and style to a substitute. TryFindFont tries
 * three steps in order: the exact name in a FontDictionary looked up by key, then the part before
 * the first hyphen, then a fallback list matched on names normalized by ovc.efka.
 */
using System;
using System.Drawing;

internal sealed class FontFinder : ConfigBase
{
	internal override jwx Create()
	{
		return new FontFinder();
	}

	internal override string[] GetNames()
	{
		return new string[2]
		{
			aaek.gqjn(),
			spx.fabd()
		};
	}

	internal static string ResolveName()
	{
		return StringTable.axlb(1487444059);
	}

	internal override string __n1eabc8f9e437400139c6fa73()
	{
		return ResolveName();
	}

	internal bool TryFindFont(string fontString, FontStyle style, out string newFontString, out FontStyle newStyle)
	{
		newFontString = null;
		newStyle = style;
		// Returns false at once when the entry under this key is missing or not a FontDictionary;
		// newStyle then equals style.
		FontDictionary dictionary = bejz(StringTable.axlb(1488183070)) as FontDictionary;
		if (dictionary == null)
		{
			return false;
		}
		if (dictionary.ffio(fontString, style, out newFontString, out newStyle))
		{
			return true;
		}
		// For "Name-Bold" the second lookup uses "Name"; a name without a hyphen skips this step.
		int num = fontString.IndexOf('-');
		if (num != -1 && dictionary.ffio(fontString.Substring(0, num), style, out newFontString, out newStyle))
		{
			return true;
		}
		FontFallbackList fallbacks = bekb(StringTable.axlb(1488183138));
		string fontName = ovc.efka(fontString);
		foreach (FontCandidate item in fallbacks.fnob())
		{
			if (fontName.Equals(ovc.efka(item.ezog())))
			{
				// Only the name is substituted here; newStyle keeps whatever the last ffio call
				// wrote.
				newFontString = ovc.efka(item.ezof());
				return true;
			}
		}
		return false;
	}
}
