/*
 * Indexes the fonts installed on the machine by family name. The index is built once, in the
 * static constructor, and is never changed afterwards. Lookups ignore case.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;

internal static class FontFamilyCache
{
	private static readonly Dictionary<string, FontFamily> families;

	static FontFamilyCache()
	{
		FontFamilyCache.families = new Dictionary<string, FontFamily>(StringComparer.OrdinalIgnoreCase);
		FontFamily[] installed = new InstalledFontCollection().Families;
		for (int i = 0; i < installed.Length; i++)
		{
			FontFamily fontFamily = installed[i];
			// Assigning by index means a later family with the same name, in any casing, replaces
			// the earlier one instead of throwing.
			FontFamilyCache.families[fontFamily.Name] = fontFamily;
		}
	}

	public static bool IsInstalled(string a)
	{
		// Input that fails StreamCopier.HasText returns false without touching the dictionary.
		if (StreamCopier.HasText(a))
		{
			return FontFamilyCache.families.ContainsKey(a);
		}
		return false;
	}

	public static FontFamily FindFamily(string a)
	{
		if (a == null)
		{
			// Null is checked here because TryGetValue throws on a null key.
			return null;
		}
		FontFamily result;
		if (FontFamilyCache.families.TryGetValue(a, out result))
		{
			return result;
		}
		return null;
	}

	public static FontFamily LastFamily()
	{
		// Returns the value of the first pair the enumeration yields, or null if no fonts were
		// installed.
		foreach (KeyValuePair<string, FontFamily> pair in FontFamilyCache.families)
		{
			return pair.Value;
		}
		return null;
	}
}
