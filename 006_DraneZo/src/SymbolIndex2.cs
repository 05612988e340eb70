/*
 * Indexes font name tables loaded once from the given sources and resolves font names to
 * processors. GetMatches builds, for a name, one processor per table listing that name among its
 * fallback or secondary names. It caches the result in a concurrent dictionary that ignores case.
 * FindFirstMatch walks each table's fallback names in order and returns the first processor that
 * any of them yields.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

internal sealed class SymbolIndex2
{
	internal SymbolIndex2(IPayloadSource[] textFragment)
	{
		this.fonts = SymbolIndex2.LoadEntries(textFragment);
		this.cache = new ConcurrentDictionary<string, List<IDocumentProcessor>>(StringComparer.OrdinalIgnoreCase);
	}

	public List<FontNameTable> GetEntries()
	{
		return this.fonts;
	}

	public FontNameTable FindEntryByValue(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		List<FontNameTable> list = this.fonts;
		foreach (FontNameTable font in list)
		{
			foreach (KeyValuePair<int, string> keyValuePair in font.FallbackNames())
			{
				// This comparison is exact and case-sensitive, unlike the lookup in GetMatches.
				if (keyValuePair.Value == name)
				{
					return font;
				}
			}
		}
		return null;
	}

	public List<IDocumentProcessor> GetMatches(string postScriptName)
	{
		List<IDocumentProcessor> list;
		// The cache ignores case, so "Arial" and "ARIAL" share one entry. A null name makes the
		// dictionary throw ArgumentNullException.
		if (this.cache.TryGetValue(postScriptName, out list))
		{
			return list;
		}
		list = new List<IDocumentProcessor>();
		foreach (FontNameTable font in this.fonts)
		{
			IDocumentProcessor match = SymbolIndex2.CreateMatch(font, postScriptName);
			if (match != null)
			{
				list.Add(match);
			}
		}
		// If two threads race, both build a list, but GetOrAdd keeps the first one stored and
		// returns it to both.
		return this.cache.GetOrAdd(postScriptName, list);
	}

	public IDocumentProcessor FindFirstMatch()
	{
		foreach (FontNameTable font in this.fonts)
		{
			foreach (KeyValuePair<int, string> keyValuePair in font.FallbackNames())
			{
				List<IDocumentProcessor> list = this.GetMatches(keyValuePair.Value);
				if (list.Count != 0)
				{
					return list[0];
				}
			}
		}
		return null;
	}

	private static List<FontNameTable> LoadEntries(IPayloadSource[] textFragment)
	{
		List<FontNameTable> list = new List<FontNameTable>();
		DocumentLoader7 loader = new DocumentLoader7();
		foreach (IPayloadSource source in textFragment)
		{
			try
			{
				// Any source that throws while loading is skipped, so the index holds only the
				// tables that loaded.
				FontNameTable[] array = loader.GetEntries(source);
				if (array != null)
				{
					list.AddRange(array);
				}
			}
			catch
			{
			}
		}
		return list;
	}

	private static IDocumentProcessor CreateMatch(FontNameTable font, string postScriptName)
	{
		bool flag = false;
		int key = 0;
		// Fallback names are searched before secondary names, and the key of the first match picks
		// the name passed to OpenEditable.
		foreach (KeyValuePair<int, string> keyValuePair in System.Linq.Enumerable.Concat<KeyValuePair<int, string>>(font.FallbackNames(), font.GetSecondaryNames()))
		{
			if (StringCompare.EqualsIgnoreCase(postScriptName, keyValuePair.Value))
			{
				key = keyValuePair.Key;
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			return null;
		}
		return new DocumentLoader7().OpenEditable(font.GetEncoding(), font.LookupName(key));
	}

	private readonly ConcurrentDictionary<string, List<IDocumentProcessor>> cache;

	private readonly List<FontNameTable> fonts;
}
