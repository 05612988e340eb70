/*
 * Builds a manifest entry for a resolver's archive and appends it to the archive's entries.
 * Entries whose bjol name is in a fixed table are split: one table name is dropped, and the other
 * eleven go into a map keyed by the lower-cased bjok value; all others, including entries with a
 * null name, go into a second map keyed by bjoj. The manifest lists the first map, two fixed
 * entries, then the second map.
 */
using System.Collections.Generic;

internal static class ResourceWriter
{
	public static void WriteDocument(PathResolver resolver, bool flag)
	{
		IContentWriter writer;
		OrderedMap2<string> dictionary = new OrderedMap2<string>();
		OrderedMap2<string> dictionary2 = new OrderedMap2<string>();
		foreach (ArchiveEntry2 entry in resolver.ektu())
		{
			string name = entry.bjol();
			if (name != null)
			{
				// The lookup table is built once and cached in a shared static for later calls.
				if (CharMapTables.CharMapTable02 == null)
				{
					Dictionary<string, int> dictionary3 = new Dictionary<string, int>(12);
					dictionary3.Add(StringTable5.Lookup(-844732647), 0);
					dictionary3.Add(StringTable5.Lookup(-844738653), 1);
					dictionary3.Add(StringTable5.Lookup(-844732796), 2);
					dictionary3.Add(StringTable5.Lookup(-844738669), 3);
					dictionary3.Add(StringTable5.Lookup(-844738684), 4);
					dictionary3.Add(StringTable5.Lookup(-844732704), 5);
					dictionary3.Add(StringTable5.Lookup(-844738572), 6);
					dictionary3.Add(StringTable5.Lookup(-844732718), 7);
					dictionary3.Add(StringTable5.Lookup(-844732454), 8);
					dictionary3.Add(StringTable5.Lookup(-845079458), 9);
					dictionary3.Add(StringTable5.Lookup(-845078808), 10);
					dictionary3.Add(StringTable5.Lookup(-845078773), 11);
					CharMapTables.CharMapTable02 = dictionary3;
				}
				if (CharMapTables.CharMapTable02.TryGetValue(name, out var value))
				{
					switch (value)
					{
					// Entries with this name are left out; the first fixed entry written below
					// uses this same name as its value.
					case 0:
						continue;
					case 1:
					case 2:
					case 3:
					case 4:
					case 5:
					case 6:
					case 7:
					case 8:
					case 9:
					case 10:
					case 11:
						// Keyed by lower-cased bjok, so a later entry with the same key replaces
						// an earlier one.
						dictionary[entry.bjok().ToLowerInvariant()] = entry.bjol();
						continue;
					}
				}
			}
			dictionary2.Add(entry.bjoj(), entry.bjol());
		}
		// Appended after the scan, so the manifest does not list itself.
		ArchiveEntry2 manifest = new ArchiveEntry2(StringTable5.Lookup(-844732523), string.Empty);
		resolver.ektu().fyme(manifest);
		writer = new IContentWriter(manifest.bjon(), flag);
		writer.dmde(StringTable5.Lookup(-844732502));
		writer.dmdp(StringTable5.Lookup(-844732482), StringTable5.Lookup(-844734398));
		foreach (KeyValuePair<string, string> item2 in dictionary)
		{
			WriteKnownEntry(item2.Key, item2.Value, writer);
		}
		WriteKnownEntry(StringTable5.Lookup(-844734449), StringTable5.Lookup(-844732647), writer);
		// Its key is the same lookup that ResourceArchive.Save tests as a name suffix.
		WriteKnownEntry(StringTable5.Lookup(-844734444), StringTable5.Lookup(-844734438), writer);
		foreach (KeyValuePair<string, string> item3 in dictionary2)
		{
			WriteOtherEntry(item3.Key, item3.Value, writer);
		}
		writer.dmdf();
	}

	/// <summary>
	/// Known and other entries differ only in their element name and first attribute name.
	/// </summary>
	private static void WriteKnownEntry(string key, string value, IContentWriter writer)
	{
		writer.dmdg(StringTable5.Lookup(-844734412));
		writer.dmdp(StringTable5.Lookup(-844734266), key);
		writer.dmdp(StringTable5.Lookup(-844734250), value);
		writer.dmdh();
	}

	private static void WriteOtherEntry(string key, string value, IContentWriter writer)
	{
		writer.dmdg(StringTable5.Lookup(-844734236));
		writer.dmdp(StringTable5.Lookup(-844734219), key);
		writer.dmdp(StringTable5.Lookup(-844734250), value);
		writer.dmdh();
	}
}
