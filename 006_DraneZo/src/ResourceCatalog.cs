/*
 * Keeps localized name strings in five tables, one per supported FontNameId, each keyed by
 * language id. AddString fills the tables. Lookups prefer language 1033 and otherwise take the
 * first entry the dictionary enumerates. GetName can derive a missing family name from the full
 * name, and BuildCultureNames hands the full, family and typographic family tables to a
 * FontNameTable.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ResourceCatalog
{
	private readonly IDictionary<int, string> familyNames = new Dictionary<int, string>();

	private readonly IDictionary<int, string> subfamilyNames = new Dictionary<int, string>();

	private readonly IDictionary<int, string> fullNames = new Dictionary<int, string>();

	private readonly IDictionary<int, string> postScriptNames = new Dictionary<int, string>();

	private readonly IDictionary<int, string> typographicFamilyNames = new Dictionary<int, string>();

	public void AddString(FontNameId nameId, int languageId, string text)
	{
		// Text that DataHelpers.HasText rejects is ignored, so an existing entry is never replaced
		// by it.
		if (!DataHelpers.HasText(text))
		{
			return;
		}
		IDictionary<int, string> dictionary = GetTable(nameId);
		// Name ids other than the five mapped in GetTable have no table, and their strings are
		// dropped.
		if (dictionary == null)
		{
			return;
		}
		// A repeated language id overwrites the earlier text, so the last value added wins.
		if (dictionary.ContainsKey(languageId))
		{
			dictionary[languageId] = text;
			return;
		}
		dictionary.Add(languageId, text);
	}

	public string GetName(FontNameId nameId)
	{
		string text = GetDefaultString(nameId);
		if (text == null)
		{
			// Fallback only for family names. Example: full name "Arial Bold" with subfamily
			// "Bold" gives "Arial". Replace removes every occurrence, and if nothing is left, the
			// full name is kept.
			if (nameId == FontNameId.FamilyName)
			{
				text = GetDefaultString(FontNameId.FullName);
				if (!string.IsNullOrEmpty(text))
				{
					string text2 = GetDefaultString(FontNameId.SubfamilyName);
					if (!string.IsNullOrEmpty(text2))
					{
						string text3 = text.Replace(text2, string.Empty).Trim();
						if (!string.IsNullOrEmpty(text3))
						{
							text = text3;
						}
					}
				}
			}
		}
		// Unknown ids and empty tables both end here, so callers get an empty string instead of
		// null.
		if (text == null)
		{
			return string.Empty;
		}
		return text;
	}

	public string GetDefaultString(FontNameId nameId)
	{
		IDictionary<int, string> dictionary = GetTable(nameId);
		if (dictionary == null)
		{
			return null;
		}
		if (dictionary.Count <= 0)
		{
			return null;
		}
		// Language 1033 is preferred when present. Otherwise whichever entry the dictionary
		// enumerates first is used.
		string text = (dictionary.ContainsKey(1033) ? dictionary[1033] : null);
		if (text == null)
		{
			text = GetFirstValue(dictionary);
		}
		return text;
	}

	public string GetString(FontNameId nameId, int languageId)
	{
		IDictionary<int, string> dictionary = GetTable(nameId);
		if (dictionary == null)
		{
			return null;
		}
		if (dictionary.Count <= 0)
		{
			return null;
		}
		if (!dictionary.ContainsKey(languageId))
		{
			return null;
		}
		return dictionary[languageId];
	}

	/// <summary>
	/// Returns null for an unmapped id and an empty array for a mapped but empty table.
	/// </summary>
	public string[] GetAllStrings(FontNameId nameId)
	{
		IDictionary<int, string> dictionary = GetTable(nameId);
		if (dictionary == null)
		{
			return null;
		}
		int num = 0;
		string[] array = new string[dictionary.Count];
		foreach (string value in dictionary.Values)
		{
			array[num] = value;
			num++;
		}
		return array;
	}

	internal FontNameTable BuildCultureNames()
	{
		IDictionary<int, string> dictionary = GetTable(FontNameId.FullName);
		IDictionary<int, string> dictionary2 = GetTable(FontNameId.FamilyName);
		IDictionary<int, string> dictionary3 = GetTable(FontNameId.TypographicFamilyName);
		// Full and family tables always exist, so Count is safe here. A null result means one of
		// them is still empty, while an empty typographic table is allowed. The catalog's own
		// dictionary instances are passed on.
		if (dictionary.Count == 0 || dictionary2.Count == 0)
		{
			return null;
		}
		return new FontNameTable(dictionary2, dictionary, dictionary3);
	}

	private IDictionary<int, string> GetTable(FontNameId nameId)
	{
		switch (nameId)
		{
		case FontNameId.FamilyName:
			return familyNames;
		case FontNameId.SubfamilyName:
			return subfamilyNames;
		case FontNameId.FullName:
			return fullNames;
		case FontNameId.PostScriptName:
			return postScriptNames;
		case FontNameId.TypographicFamilyName:
			return typographicFamilyNames;
		default:
			return null;
		}
	}

	/// <summary>
	/// Returns on the first iteration, so null comes back only when the table is empty.
	/// </summary>
	private static string GetFirstValue(IDictionary<int, string> values)
	{
		foreach (string value in values.Values)
		{
			return value;
		}
		return null;
	}
}
