/*
 * Keeps localized name strings in four tables keyed by language id, with the same lookup rules as
 * the font catalog: language 1033 first, then the first enumerated entry. GetName can derive a
 * family name from the full name minus the subfamily. BuildCultureNames pairs each full name with
 * a family name, choosing the family name by the same language, then 1033, then any.
 */
using System.Collections.Generic;

internal sealed class StringCatalog
{
	private readonly Dictionary<int, string> familyNames = new Dictionary<int, string>();

	private readonly Dictionary<int, string> subfamilyNames = new Dictionary<int, string>();

	private readonly Dictionary<int, string> fullNames = new Dictionary<int, string>();

	private readonly Dictionary<int, string> postScriptNames = new Dictionary<int, string>();

	public void AddString(FieldKey key, int languageId, string text)
	{
		// Text that UtilityHelpers.HasLength rejects is ignored.
		if (!UtilityHelpers.HasLength(text))
		{
			return;
		}
		Dictionary<int, string> dictionary = GetTable(key);
		if (dictionary != null)
		{
			// The indexer either adds or overwrites, so a duplicate language id keeps only the
			// latest text.
			dictionary[languageId] = text;
		}
	}

	public string GetName(FieldKey key)
	{
		string text = GetDefaultString(key);
		if (text == null)
		{
			if (key == FieldKey.FamilyName)
			{
				text = GetDefaultString(FieldKey.FullName);
				if (!string.IsNullOrEmpty(text))
				{
					string text2 = GetDefaultString(FieldKey.SubfamilyName);
					if (!string.IsNullOrEmpty(text2))
					{
						// Example: "Arial Bold" minus "Bold", trimmed, gives "Arial". An empty
						// result leaves the full name in place.
						string text3 = text.Replace(text2, string.Empty).Trim();
						if (!string.IsNullOrEmpty(text3))
						{
							text = text3;
						}
					}
				}
			}
		}
		return text ?? string.Empty;
	}

	public string GetDefaultString(FieldKey key)
	{
		Dictionary<int, string> dictionary = GetTable(key);
		if (dictionary == null)
		{
			return null;
		}
		if (dictionary.Count <= 0)
		{
			return null;
		}
		// If 1033 is missing, value falls back to the first entry in enumeration order.
		if (!dictionary.TryGetValue(1033, out var value))
		{
			value = GetFirstValue(dictionary);
		}
		return value;
	}

	public string GetString(FieldKey key, int languageId)
	{
		Dictionary<int, string> dictionary = GetTable(key);
		if (dictionary == null)
		{
			return null;
		}
		if (dictionary.Count <= 0)
		{
			return null;
		}
		// A missing language leaves value at null, which is returned as-is.
		dictionary.TryGetValue(languageId, out var value);
		return value;
	}

	public string[] GetAllStrings(FieldKey key)
	{
		Dictionary<int, string> dictionary = GetTable(key);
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

	internal SettingEntry[] BuildCultureNames()
	{
		Dictionary<int, string> dictionary = GetTable(FieldKey.FullName);
		Dictionary<int, string> dictionary2 = GetTable(FieldKey.FamilyName);
		if (dictionary.Count == 0 || dictionary2.Count == 0)
		{
			return null;
		}
		// The result holds one entry per full-name language. The family table only supplies the
		// paired values.
		SettingEntry[] array = new SettingEntry[dictionary.Count];
		int num = 0;
		foreach (int key in dictionary.Keys)
		{
			// Example: full names {1033: "Arial Bold", 1031: "Arial Fett"} with family {1033:
			// "Arial"} give language 1031 the family name "Arial" through the 1033 fallback.
			dictionary2.TryGetValue(key, out var value);
			if (value == null)
			{
				dictionary2.TryGetValue(1033, out value);
			}
			if (value == null)
			{
				// The family table is known to be non-empty at this point, so this always yields a
				// value.
				value = GetFirstValue(dictionary2);
			}
			array[num] = new SettingEntry(value, dictionary[key]);
			num++;
		}
		return array;
	}

	private Dictionary<int, string> GetTable(FieldKey key)
	{
		switch (key)
		{
		case FieldKey.FamilyName:
			return familyNames;
		case FieldKey.SubfamilyName:
			return subfamilyNames;
		case FieldKey.FullName:
			return fullNames;
		case FieldKey.PostScriptName:
			return postScriptNames;
		default:
			return null;
		}
	}

	private static string GetFirstValue(Dictionary<int, string> values)
	{
		foreach (string value in values.Values)
		{
			return value;
		}
		return null;
	}
}
