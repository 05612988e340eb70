/*
 * Reads a list of relationship-like entries from an XML part into FilePathInfo records, either as
 * an ordered ArrayList or as a Hashtable keyed by rootPath. It then offers lookups over those
 * records by type, kind, key or file name. ResolveSheetIndexes reads the table, loads the bytes of
 * selected target parts from the zip archive into the workbook's shared part collection, and links
 * each entry to its loaded item. When a WorkbookLoadContext is given, it records which part names
 * have been visited. It also caches the part index per resolved path, so each target part is
 * loaded only once per context.
 */
using Aspose.Cells;

internal sealed class ChartBindingResolver
{
	/// <summary>
	/// Shared comparer used by GetEntriesByType so that results come back in a stable order rather
	/// than Hashtable enumeration order.
	/// </summary>
	internal static System.Collections.IComparer NameComparer = new EntryNameComparer();

	internal static string ReplaceFileExtension(string path)
	{
		// The returned name is treated as a suffix of path: its length is cut from the end to keep
		// the directory prefix, and fixed strings are placed before and after the name.
		string text = ExtensionParser.GetFileNameOf(path);
		return path.Substring(0, path.Length - text.Length) + StringTable.GetString(-301383638) + text + StringTable.GetString(-301383580);
	}

	internal static System.Collections.ArrayList ReadEntryList(XmlTokenReader reader, WorkbookLoadContext context, string partName)
	{
		// The result is ignored, so reading goes on from wherever MoveToContent stopped.
		MoveToEntryList(reader);
		if (context != null)
		{
			// Marks the part as visited in the shared context; the value is an empty placeholder.
			context.Bindings[partName] = string.Empty;
		}
		if (reader.IsEmptyElement())
		{
			return null;
		}
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		reader.Read();
		// Each matching child element becomes one entry in document order, including entries
		// without a rootPath; unmatched siblings are skipped whole.
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301383349))
			{
				FilePathInfo entry = ReadEntry(reader);
				arrayList.Add(entry);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		return arrayList;
	}

	internal static System.Collections.Hashtable ReadEntryTable(XmlTokenReader reader, WorkbookLoadContext context, string partName)
	{
		if (reader == null)
		{
			return null;
		}
		MoveToEntryList(reader);
		if (context != null)
		{
			context.Bindings[partName] = string.Empty;
		}
		if (reader.IsEmptyElement())
		{
			return null;
		}
		System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301383349))
			{
				FilePathInfo entry = ReadEntry(reader);
				// Entries lacking a rootPath cannot be keyed and are dropped, and a later entry
				// with the same rootPath overwrites an earlier one.
				if (entry.rootPath != null)
				{
					hashtable[entry.rootPath] = entry;
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		return hashtable;
	}

	internal static System.Collections.Hashtable ResolveSheetIndexes(XmlTokenReader reader, WorkbookLoadContext context, Workbook workbook, ZipArchive archive, string basePath, string partName)
	{
		System.Collections.Hashtable hashtable = ReadEntryTable(reader, context, partName);
		if (hashtable == null)
		{
			return hashtable;
		}
		foreach (string key in hashtable.Keys)
		{
			FilePathInfo entry = (FilePathInfo)hashtable[key];
			string entryType = entry.entryType;
			// Only entries of these four types point at parts that are loaded here; every other
			// entry passes through unchanged.
			if (!(entryType == StringTable.GetString(-301431865)) && !(entryType == StringTable.GetString(-301431945)) && !(entryType == StringTable.GetString(-301098056)) && !(entryType == StringTable.GetString(-301146583)))
			{
				continue;
			}
			try
			{
				int num = -1;
				byte[] array = null;
				string resolvedPath = entry.resolvedPath;
				// When the path equals this fixed string, no part is loaded, and usageCount stays
				// -1.
				if (entry.resolvedPath != StringTable.GetString(-301250606))
				{
					resolvedPath = EnumStringConverter.ResolvePaths(basePath, entry.resolvedPath, false)[0];
					object obj = null;
					if (context != null)
					{
						// A cached index means another entry already loaded this path under the
						// same context, so the bytes are not read or added a second time.
						obj = context.externalNames[resolvedPath];
					}
					if (obj == null)
					{
						if (context != null)
						{
							context.Bindings[resolvedPath] = string.Empty;
						}
						// The part is read and added before its index is cached. If a later call
						// throws, the catch below skips only this entry and keeps the remaining
						// ones.
						array = PackageEntryHelper.ReadEntryBytesByName(archive, resolvedPath, false);
						num = workbook.Worksheets.GetSharedParts().GetPartCollection().AddPart(array, resolvedPath);
						if (context != null)
						{
							context.externalNames.Add(resolvedPath, num);
						}
					}
					else
					{
						num = (int)obj;
					}
				}
				// Holds the part-collection index, or -1 when nothing was loaded; resolvedItem is
				// set only for a real index.
				entry.usageCount = num;
				if (num != -1)
				{
					entry.resolvedItem = workbook.Worksheets.GetSharedParts().GetPartCollection()[num];
				}
				continue;
			}
			catch
			{
				continue;
			}
		}
		return hashtable;
	}

	private static FilePathInfo ReadEntry(XmlTokenReader reader)
	{
		if (!reader.HasAttributes())
		{
			// An entry element with no attributes is rejected as invalid data instead of yielding
			// an empty record.
			throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301146516));
		}
		FilePathInfo entry = new FilePathInfo();
		while (reader.MoveToNextAttribute())
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301379807))
			{
				entry.rootPath = reader.ReadValueString();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301381960))
			{
				entry.entryType = reader.ReadValueString();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301383432))
			{
				entry.resolvedPath = reader.ReadValueString();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301383528))
			{
				entry.mediaType = reader.ReadValueString();
			}
		}
		// Returns from the attributes to the element and then skips past it, so the caller's loop
		// resumes at the next sibling.
		reader.ResetToRoot();
		reader.SkipElementContent();
		return entry;
	}

	private static bool MoveToEntryList(XmlTokenReader reader)
	{
		reader.MoveToContent();
		if (reader.GetNodeType() != NodeKind2.Element || !(reader.GetQualifiedName() == StringTable.GetString(-301383372)))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Hashtable order is unspecified, so when several entries share the type, any one of them may
	/// be the one returned.
	/// </summary>
	internal static string FindPathByType(System.Collections.Hashtable entries, string type)
	{
		if (entries == null || entries.Count == 0)
		{
			return null;
		}
		System.Collections.IEnumerator enumerator = entries.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			FilePathInfo entry = (FilePathInfo)enumerator.Current;
			if (entry.entryType.Equals(type))
			{
				return entry.resolvedPath;
			}
		}
		return null;
	}

	internal static FilePathInfo FindEntryByType(System.Collections.Hashtable entries, string type, bool remove)
	{
		if (entries == null || entries.Count == 0)
		{
			return null;
		}
		System.Collections.IEnumerator enumerator = entries.Values.GetEnumerator();
		FilePathInfo found = null;
		while (enumerator.MoveNext())
		{
			FilePathInfo entry = (FilePathInfo)enumerator.Current;
			if (entry.entryType.Equals(type))
			{
				found = entry;
				break;
			}
		}
		if (remove && found != null)
		{
			// Removal happens after the loop ends, so the enumerator is never used on a changed
			// table.
			entries.Remove(found.rootPath);
		}
		return found;
	}

	internal static FilePathInfo FindEntryByKind(System.Collections.Hashtable entries, EntryKind2 kind, bool remove)
	{
		if (entries == null || entries.Count == 0)
		{
			return null;
		}
		System.Collections.IEnumerator enumerator = entries.Values.GetEnumerator();
		// Each case returns as soon as it has removed an entry, so the enumerator is not advanced
		// after the table changes.
		switch (kind)
		{
		case EntryKind2.First:
			while (enumerator.MoveNext())
			{
				FilePathInfo entry = (FilePathInfo)enumerator.Current;
				if (FunctionNameProvider.IsSecondKindType(entry.entryType))
				{
					if (remove)
					{
						entries.Remove(entry.rootPath);
					}
					return entry;
				}
			}
			return null;
		case EntryKind2.Second:
			while (enumerator.MoveNext())
			{
				FilePathInfo entry = (FilePathInfo)enumerator.Current;
				if (FunctionNameProvider.IsFirstKindType(entry.entryType))
				{
					if (remove)
					{
						entries.Remove(entry.rootPath);
					}
					return entry;
				}
			}
			return null;
		case EntryKind2.Third:
			while (enumerator.MoveNext())
			{
				FilePathInfo entry = (FilePathInfo)enumerator.Current;
				if (FunctionNameProvider.IsThirdKindType(entry.entryType))
				{
					if (remove)
					{
						entries.Remove(entry.rootPath);
					}
					return entry;
				}
			}
			return null;
		case EntryKind2.Fourth:
			while (enumerator.MoveNext())
			{
				FilePathInfo entry = (FilePathInfo)enumerator.Current;
				if (entry.entryType == StringTable.GetString(-301077660))
				{
					if (remove)
					{
						entries.Remove(entry.rootPath);
					}
					return entry;
				}
			}
			return null;
		case EntryKind2.Fifth:
			while (enumerator.MoveNext())
			{
				FilePathInfo entry = (FilePathInfo)enumerator.Current;
				if (entry.entryType == StringTable.GetString(-301101217))
				{
					if (remove)
					{
						entries.Remove(entry.rootPath);
					}
					return entry;
				}
			}
			return null;
		default:
			return null;
		}
	}

	/// <summary>
	/// Scans the values instead of indexing by key, so it also works when the table was built with
	/// different keys.
	/// </summary>
	internal static FilePathInfo FindEntryByName(System.Collections.Hashtable entries, string id)
	{
		if (entries == null || entries.Count == 0)
		{
			return null;
		}
		System.Collections.IEnumerator enumerator = entries.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			FilePathInfo entry = (FilePathInfo)enumerator.Current;
			if (entry.rootPath == id)
			{
				return entry;
			}
		}
		return null;
	}

	internal static FilePathInfo FindEntryInList(System.Collections.ArrayList entries, string id)
	{
		if (entries == null || entries.Count == 0)
		{
			return null;
		}
		System.Collections.IEnumerator enumerator = entries.GetEnumerator();
		while (enumerator.MoveNext())
		{
			FilePathInfo entry = (FilePathInfo)enumerator.Current;
			if (entry.rootPath == id)
			{
				return entry;
			}
		}
		return null;
	}

	internal static FilePathInfo FindEntryByFileName(System.Collections.Hashtable entries, string fileName)
	{
		if (entries == null || entries.Count == 0)
		{
			return null;
		}
		string text = null;
		System.Collections.IEnumerator enumerator = entries.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			FilePathInfo entry = (FilePathInfo)enumerator.Current;
			if (entry.entryType == null)
			{
				continue;
			}
			string entryType = entry.entryType;
			if (!(entryType == StringTable.GetString(-301077711)) && !(entryType == StringTable.GetString(-301146559)) && !(entryType == StringTable.GetString(-301146144)) && !(entryType == StringTable.GetString(-301146361)))
			{
				continue;
			}
			// The search segment is worked out lazily, only once an entry of a qualifying type
			// turns up, and then reused for the rest of the scan.
			if (text == null)
			{
				string text2 = fileName;
				if (text2.StartsWith(StringTable.GetString(-301439085)))
				{
					// Drops the fixed eight-character prefix that the StartsWith check matched.
					text2 = text2.Substring(8);
				}
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				char[] array = text2.ToCharArray();
				// Gets the first path segment: leading separators are skipped and characters are
				// collected until the next separator. For example, "/dir/x.bin" gives "dir", while
				// "book" has no closing separator, so the segment stays null.
				for (int i = 0; i < array.Length; i++)
				{
					if (array[i] == '/' || array[i] == '\\')
					{
						if (stringBuilder.Length == 0)
						{
							continue;
						}
						text = stringBuilder.ToString();
						break;
					}
					stringBuilder.Append(array[i]);
				}
				if (string.IsNullOrEmpty(text))
				{
					// No usable segment means no entry can match, so the search ends at once.
					return null;
				}
			}
			// Matches when an entry's resolved path ends with that first segment.
			if (entry.resolvedPath.EndsWith(text))
			{
				return entry;
			}
		}
		return null;
	}

	internal static System.Collections.ArrayList GetEntriesByType(System.Collections.Hashtable entries, string type)
	{
		// Unlike the Find methods, an empty list is returned for null or empty input, so callers
		// can always iterate the result.
		System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
		if (entries == null || entries.Count == 0)
		{
			return arrayList;
		}
		System.Collections.IEnumerator enumerator = entries.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			FilePathInfo entry = (FilePathInfo)enumerator.Current;
			// Entries with a null type are skipped here instead of failing on Equals.
			if (entry.entryType != null && entry.entryType.Equals(type))
			{
				arrayList.Add(entry);
			}
		}
		arrayList.Sort(NameComparer);
		return arrayList;
	}
}
