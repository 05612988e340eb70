/*
 * Stores per-language font names for four name kinds, each kind in its own Hashtable keyed by
 * language id. SetEntry files a name under its kind. FindName and GetRequiredName return one name,
 * preferring language 1033. BuildEntries pairs each full name with a family name to create
 * FontFace objects.
 */
using System.Collections;

internal sealed class LocalizedNameTable
{
	private readonly Hashtable familyNames = new Hashtable();

	private readonly Hashtable subfamilyNames = new Hashtable();

	private readonly Hashtable fullNames = new Hashtable();

	private readonly Hashtable postScriptNames = new Hashtable();

	internal void SetEntry(NameId id, int languageId, string name)
	{
		// Names that fail BinaryHelpers.HasText are dropped, and a later name for the same kind
		// and language replaces the earlier one.
		if (!BinaryHelpers.HasText(name))
		{
			return;
		}
		Hashtable hashtable = GetTable(id);
		if (hashtable != null)
		{
			hashtable[languageId] = name;
		}
	}

	internal string GetRequiredName(NameId id)
	{
		return FindName(id) ?? throw new System.InvalidOperationException(StringTable.GetString(-301299838));
	}

	internal string FindName(NameId id)
	{
		Hashtable hashtable = GetTable(id);
		if (hashtable == null)
		{
			return null;
		}
		if (hashtable.Count <= 0)
		{
			return null;
		}
		string text = (string)hashtable[1033];
		if (text == null)
		{
			// Without a 1033 entry, the first value in the Hashtable's enumeration order is used,
			// and that order is not defined.
			text = (string)GetFirstValue(hashtable);
		}
		return text;
	}

	internal string[] GetAllNames(NameId id)
	{
		Hashtable hashtable = GetTable(id);
		if (hashtable == null)
		{
			return null;
		}
		string[] array = new string[hashtable.Count];
		int index = 0;
		foreach (string value in hashtable.Values)
		{
			array[index] = value;
			index++;
		}
		return array;
	}

	internal FontFace[] BuildEntries(uint flags)
	{
		Hashtable hashtable = GetTable(NameId.FullName);
		Hashtable hashtable2 = GetTable(NameId.FamilyName);
		// Both tables exist here because the ids are known kinds; null is returned if either table
		// is empty.
		if (hashtable.Count == 0 || hashtable2.Count == 0)
		{
			return null;
		}
		FontFace[] array = new FontFace[hashtable.Count];
		int index = 0;
		foreach (object key in hashtable.Keys)
		{
			// The family name is taken from the full name's language if present, otherwise from
			// 1033, otherwise from any stored family name.
			string text = (string)hashtable2[key];
			if (text == null)
			{
				text = (string)hashtable2[1033];
			}
			if (text == null)
			{
				text = (string)GetFirstValue(hashtable2);
			}
			FontFace face = new FontFace(text, (string)hashtable[key]);
			face.SetFlags(flags);
			array[index++] = face;
		}
		return array;
	}

	private Hashtable GetTable(NameId id)
	{
		switch (id)
		{
		case NameId.FamilyName:
			return familyNames;
		case NameId.SubfamilyName:
			return subfamilyNames;
		case NameId.FullName:
			return fullNames;
		case NameId.PostScriptName:
			return postScriptNames;
		default:
			return null;
		}
	}

	private static object GetFirstValue(Hashtable table)
	{
		foreach (object value in table.Values)
		{
			return value;
		}
		return null;
	}
}
