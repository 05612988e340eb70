/*
 * Supplies stream sources for font data held in a FontCatalog4. One default source is built up
 * front from the catalog's current entry. Per-index sources are built on demand from the keyed
 * entries and then cached.
 */
using System;

using System.Collections.Generic;

internal sealed class ResourceCollection : FallbackChainNode
{
	private FontCatalog4 fontCatalog;

	private StreamSource2 defaultSource;

	private Dictionary<int, StreamSource2> sourceCache;

	private Dictionary<int, FontCatalog4.FontData> entries;

	public ResourceCollection(FontCatalog4 catalog, OpenTypeFont font, ComponentRegistry3 registry)
		: base(null, font, registry)
	{
		fontCatalog = catalog;
		// The current entry is cast to EmbeddedFontEntry, so any other entry kind throws
		// InvalidCastException here.
		defaultSource = new ByteArrayStream2(((FontCatalog4.EmbeddedFontEntry)catalog.GetCurrentEntry()).GetData());
		sourceCache = new Dictionary<int, StreamSource2>(catalog.GetKeyedEntries().Count);
		entries = catalog.GetKeyedEntries();
	}

	public override StreamSource2 CreateNode()
	{
		return defaultSource;
	}

	public override StreamSource2 CreateNodeAt(int index)
	{
		StreamSource2 source = null;
		// An index with no keyed entry returns null and is not cached, so it is looked up again on
		// the next call.
		if (sourceCache.ContainsKey(index))
		{
			source = sourceCache[index];
		}
		if (source == null)
		{
			if (entries.ContainsKey(index))
			{
				source = new ByteArrayStream2(entries[index].GetPayload());
				sourceCache[index] = source;
			}
			else
			{
				source = null;
			}
		}
		return source;
	}

	public override FontSourceKind GetEmptyValue()
	{
		return FontSourceKind.Embedded;
	}
}
