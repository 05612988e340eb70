/*
 * Gives subsetting code a view over a font's glyphs. With no requested ids, every query goes
 * straight to the font's cmap table and glyph source. With requested ids, it keeps only the ids
 * found in the cmap and gathers their glyphs, plus the components of composite glyphs. It then
 * renumbers those glyphs densely from 1, keeping glyph 0 at 0, and answers queries from its own
 * sorted maps. The four delegates set in the constructor decide which of the two modes every later
 * call uses.
 */
using System.Collections.Generic;

internal sealed class GlyphSubset
{
	internal GlyphSubset(FontFile2 font, ICollection<uint> requestedIds)
	{
		this.fontFile = font;
		// Kind 0 reads glyphs from the font itself; any other kind reads them from its base font.
		if (this.fontFile.GetKind() == 0)
		{
			this.glyphSource = this.fontFile;
		}
		else
		{
			this.glyphSource = this.fontFile.GetBaseFont();
		}
		CmapSubtable cmapSubtable = this.fontFile.GetTableDirectory().GetCmapSubtable();
		// The out parameters return whether the cmap table is compact and its major and minor
		// version.
		this.cmapTable = PageInfoFactory.CreateCmapTable(cmapSubtable, out this.isCompact, out this.majorVersion, out this.minorVersion);
		if (requestedIds == null || requestedIds.Count == 0)
		{
			this.idListProvider = new GlyphSubset.IdListProvider(this.cmapTable.GetIds);
			this.glyphLookup = new GlyphSubset.GlyphLookup(this.glyphSource.GetGlyph);
			this.idMapper = new GlyphSubset.IdMapper(this.cmapTable.MapId);
			// In pass-through mode the count comes from the font's GetIndex, not from a subset.
			this.countProvider = new GlyphSubset.CountProvider(delegate()
			{
				return this.fontFile.GetIndex();
			});
		}
		else
		{
			this.idListProvider = delegate()
			{
				List<uint> list = new List<uint>();
				foreach (uint item in this.idMap.Keys)
				{
					list.Add(item);
				}
				return list;
			};
			this.glyphLookup = new GlyphSubset.GlyphLookup(this.LookupGlyph);
			this.idMapper = new GlyphSubset.IdMapper(this.LookupMappedId);
			this.countProvider = delegate()
			{
				if (this.glyphs == null)
				{
					return 0;
				}
				return this.glyphs.Count;
			};
			// The subset delegates read idMap and glyphs only when they are called, so filling
			// these maps after the delegates are created is in order.
			this.idMap = new SortedList<uint, uint>();
			this.glyphs = new SortedList<uint, GlyphMetrics>();
			List<uint> allIds = this.cmapTable.GetIds();
			List<uint> usedIds = this.FilterIds(allIds, requestedIds);
			this.BuildSubset(usedIds);
		}
	}

	public int GetCount()
	{
		return this.countProvider();
	}

	public bool IsCompact()
	{
		return this.isCompact;
	}

	public ushort MajorVersion()
	{
		return this.majorVersion;
	}

	public ushort MinorVersion()
	{
		return this.minorVersion;
	}

	public List<uint> GetIds()
	{
		return this.idListProvider();
	}

	public GlyphMetrics GetGlyph(Glyph glyph)
	{
		return this.glyphLookup(glyph);
	}

	public uint MapId(uint id)
	{
		return this.idMapper(id);
	}

	/// <summary>
	/// Collects glyphs first and renumbers them afterwards. For example, collected old glyph ids 0,
	/// 5 and 9 become 0, 1 and 2, so newIds maps 5 to 1 and 9 to 2.
	/// </summary>
	private void BuildSubset(List<uint> ids)
	{
		SortedList<uint, uint> newIds = new SortedList<uint, uint>();
		SortedList<uint, GlyphMetrics> collected = new SortedList<uint, GlyphMetrics>();
		foreach (uint id in ids)
		{
			uint glyphId = this.cmapTable.MapId(id);
			this.CollectGlyph(glyphId, collected);
		}
		// Glyph 0 is always kept at new id 0, even when no requested id maps to it. It is read
		// from the font file rather than the glyph source, and a collected glyph 0 is skipped
		// below.
		this.glyphs[0u] = this.fontFile.GetGlyph(0u);
		newIds[0u] = 0u;
		uint nextId = 1u;
		foreach (uint oldId in collected.Keys)
		{
			if (oldId != 0u)
			{
				Version2 newRef = new Version2(nextId);
				this.glyphs[nextId] = collected[oldId];
				// The glyph's own id reference is rewritten to its new number unless it has none.
				if (this.glyphs[nextId].GetIdRef() != GlyphMetrics.IdRef.None)
				{
					this.glyphs[nextId].GetIdRef().SetId(newRef);
				}
				newIds[oldId] = nextId;
				nextId += 1u;
			}
		}
		// Component references are remapped only once every new id is known, because a component
		// can have a higher old id than its composite.
		foreach (GlyphMetrics glyph in this.glyphs.Values)
		{
			CompositeGlyph composite = glyph as CompositeGlyph;
			if (composite != null)
			{
				this.RemapComponents(composite, newIds);
			}
		}
		// Each kept character id maps to its glyph's new id; the cmap is queried again rather than
		// reusing the first loop's result.
		foreach (uint id in ids)
		{
			uint glyphId = this.cmapTable.MapId(id);
			this.idMap[id] = newIds[glyphId];
		}
	}

	private List<uint> FilterIds(List<uint> allIds, ICollection<uint> requestedIds)
	{
		List<uint> list = new List<uint>();
		// Above 500 requested ids, the cmap ids are copied into a sorted list so that each check
		// is a binary search rather than a linear List.Contains scan. Both branches keep the
		// requested order and any duplicates.
		if (requestedIds.Count > 500)
		{
			SortedList<uint, uint> sortedList = new SortedList<uint, uint>();
			foreach (uint num in allIds)
			{
				sortedList[num] = num;
			}
			foreach (uint key in requestedIds)
			{
				if (sortedList.ContainsKey(key))
				{
					list.Add(key);
				}
			}
			return list;
		}
		foreach (uint item in requestedIds)
		{
			if (allIds.Contains(item))
			{
				list.Add(item);
			}
		}
		return list;
	}

	private void CollectGlyph(uint glyphId, SortedList<uint, GlyphMetrics> collected)
	{
		// Ids already collected are skipped, which also stops the recursion repeating work on
		// components shared by several composites.
		if (!collected.ContainsKey(glyphId))
		{
			Version2 glyphRef = new Version2(glyphId);
			GlyphMetrics glyph = this.glyphSource.GetGlyph(glyphRef);
			collected[glyphId] = glyph;
			CompositeGlyph composite = glyph as CompositeGlyph;
			if (composite != null)
			{
				foreach (GlyphComponent component in composite.GetComponents())
				{
					uint componentId = ((Version2)component.GetGlyph().GetIdRef().GetId()).GetValue();
					this.CollectGlyph(componentId, collected);
				}
			}
		}
	}

	/// <summary>
	/// Every component id is in newIds, because CollectGlyph gathered all components; nested
	/// composites are remapped recursively.
	/// </summary>
	private void RemapComponents(CompositeGlyph composite, SortedList<uint, uint> newIds)
	{
		IEnumerator<GlyphComponent> enumerator = composite.GetComponents().GetEnumerator();
		while (enumerator.MoveNext())
		{
			GlyphComponent component = enumerator.Current;
			GlyphMetrics glyph = component.GetGlyph();
			uint oldId = ((Version2)glyph.GetIdRef().GetId()).GetValue();
			uint newId = newIds[oldId];
			Version2 newReference = new Version2(newId);
			glyph.GetIdRef().SetId(newReference);
			CompositeGlyph nested = glyph as CompositeGlyph;
			if (nested != null)
			{
				this.RemapComponents(nested, newIds);
			}
		}
	}

	private uint LookupMappedId(uint id)
	{
		if (this.idMap.ContainsKey(id))
		{
			return this.idMap[id];
		}
		// Character ids outside the subset map to glyph 0.
		return 0u;
	}

	private GlyphMetrics LookupGlyph(Glyph glyph)
	{
		uint key = ((Version2)glyph).GetValue();
		if (this.glyphs.ContainsKey(key))
		{
			GlyphMetrics result = this.glyphs[key];
			return result;
		}
		// Glyphs outside the subset give null.
		return null;
	}

	private FontFile2 fontFile;

	private ElementBase5 glyphSource;

	private SortedList<uint, uint> idMap;

	private SortedList<uint, GlyphMetrics> glyphs;

	private bool isCompact;

	private ushort majorVersion;

	private ushort minorVersion;

	private CmapTable3 cmapTable;

	private GlyphSubset.CountProvider countProvider;

	private GlyphSubset.IdListProvider idListProvider;

	private GlyphSubset.IdMapper idMapper;

	private GlyphSubset.GlyphLookup glyphLookup;

	private delegate List<uint> IdListProvider();

	private delegate int CountProvider();

	private delegate uint IdMapper(uint p0);

	private delegate GlyphMetrics GlyphLookup(Glyph p0);
}
