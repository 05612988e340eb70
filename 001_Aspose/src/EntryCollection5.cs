/// <summary>
/// Holds FilePathInfo entries in a hashtable keyed by string, filled from single entries, lists,
/// other tables or keys built from a running counter. Each add uses Hashtable.Add, so a key that is
/// already present throws ArgumentException. The counter persists between generated adds.
/// </summary>
internal sealed class EntryCollection5
{
	internal System.Collections.Hashtable Entries;

	private int nextIndex = 1;

	internal EntryCollection5()
	{
		Entries = new System.Collections.Hashtable();
	}

	internal static EntryCollection5 Create(string first, string second, string third)
	{
		FilePathInfo entry = new FilePathInfo(StringTable.xjd(-301380632), first, second, third);
		EntryCollection5 collection = new EntryCollection5();
		collection.AddEntry(entry);
		return collection;
	}

	internal int GetCount()
	{
		return Entries.Count;
	}

	internal void AddEntry(FilePathInfo entry)
	{
		// Keyed by the entry's rootPath.
		Entries.Add(entry.rootPath, entry);
	}

	internal void AddRange(System.Collections.ArrayList list, int flags)
	{
		// Bit 1 of flags drops only the first entry whose asvo matches the fixed string; later
		// matches are added.
		bool skipMarked = (flags & 1) != 0;
		System.Collections.IEnumerator enumerator = list.GetEnumerator();
		while (enumerator.MoveNext())
		{
			FilePathInfo entry = (FilePathInfo)enumerator.Current;
			if (skipMarked && entry.asvo == StringTable.xjd(-301101217))
			{
				skipMarked = false;
			}
			else
			{
				Entries.Add(entry.rootPath, entry);
			}
		}
	}

	internal void AddFromTable(System.Collections.Hashtable table)
	{
		System.Collections.IEnumerator enumerator = table.Keys.GetEnumerator();
		while (enumerator.MoveNext())
		{
			string text = (string)enumerator.Current;
			Entries.Add(text, table[text]);
		}
	}

	internal FilePathInfo AddNew(string key, string first, string second, string third)
	{
		FilePathInfo entry = new FilePathInfo(key, first, second, third);
		Entries.Add(key, entry);
		return entry;
	}

	/// <summary>
	/// Probes keys made of a fixed prefix plus nextIndex, counting up until a key is unused. For
	/// example, if keys for 1 and 2 exist, the entry gets 3. nextIndex stays at that value, so the
	/// next call tests 3 first and finds it taken.
	/// </summary>
	internal FilePathInfo AddWithGeneratedKey(string first, string second, string third)
	{
		string indexName;
		while (true)
		{
			indexName = StringTable.xjd(-301383331) + NumberFormatter.FormatInt(nextIndex);
			if (Entries[indexName] == null)
			{
				break;
			}
			nextIndex++;
		}
		FilePathInfo entry = new FilePathInfo(indexName, first, second, third);
		Entries.Add(indexName, entry);
		return entry;
	}

	internal FilePathInfo AddGenerated(string first, string second)
	{
		return AddWithGeneratedKey(first, second, null);
	}
}
