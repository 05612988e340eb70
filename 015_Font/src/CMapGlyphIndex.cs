using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;
using Aspose.Font.TtfCMapFormats;
using Aspose.Font.TtfTables;
using System;
using System.Collections.Generic;

/// Maps character codes to glyphs of a TTF font, optionally restricted to a subset of codes.
internal sealed class CMapGlyphIndex
{
	private TtfFont font;

	private Font outlineFont;

	private SortedList<uint, uint> subsetCodes;

	private SortedList<uint, Glyph> subsetGlyphs;

	private bool isSymbolFont;

	private ushort platformId;

	private ushort encodingId;

	private TtfCMapFormatBaseTable cmapSubtable;

	private CountFunc glyphCountFunc;

	private CodesProvider codesProvider;

	private CodeToGlyphIndex codeToGlyphIndex;

	private GlyphLookup glyphLookup;

	/// Initializes a new instance of the <see cref="T:CMapGlyphIndex"/> class.
	/// <param name="font">The font file.</param>
	/// <param name="codes">The character codes.</param>
	internal CMapGlyphIndex(TtfFont font, ICollection<uint> codes)
	{
		this.font = font;
		// TrueType fonts hold their own outlines; any other outline kind reads glyphs from the
		// embedded CFF font.
		if (this.font.GetOutlineKind() == OutlineKind.TrueType)
		{
			this.outlineFont = this.font;
		}
		else
		{
			this.outlineFont = this.font.CffFont;
		}
		TtfCMapTable cmapTable = this.font.TtfTables.CMapTable;
		this.cmapSubtable = FontMetricsHelper.FindBestCMap(cmapTable, out this.isSymbolFont, out this.platformId, out this.encodingId);
		// A null or empty code set means no subsetting: every lookup goes straight to the full
		// font and character map.
		if (codes != null && codes.Count != 0)
		{
			this.codesProvider = GetSubsetCodes;
			this.glyphLookup = GetSubsetGlyph;
			this.codeToGlyphIndex = GetSubsetGlyphIndex;
			this.glyphCountFunc = GetSubsetGlyphCount;
			this.subsetCodes = new SortedList<uint, uint>();
			this.subsetGlyphs = new SortedList<uint, Glyph>();
			List<uint> allUnicodes = this.cmapSubtable.GetAllCodes();
			// Requested codes the character map lacks are dropped, so the subset only holds codes
			// the font can draw.
			List<uint> requestedCodes = IntersectCodes(allUnicodes, codes);
			BuildSubset(requestedCodes);
		}
		else
		{
			this.codesProvider = this.cmapSubtable.GetAllCodes;
			this.glyphLookup = this.outlineFont.GetGlyphById;
			this.codeToGlyphIndex = this.cmapSubtable.GetGlyphIndex;
			this.glyphCountFunc = GetFontGlyphCount;
		}
	}

	/// Gets the count of glyphs.
	/// <value>The count of glyphs.</value>
	public int GetGlyphCount()
	{
		return this.glyphCountFunc();
	}

	/// Gets a value indicating whether the selected character map is a symbol one.
	/// <value>true if the font is a symbol font.</value>
	public bool GetIsSymbolFont()
	{
		return this.isSymbolFont;
	}

	/// Gets the platform id of the selected character map.
	/// <value>The platform id.</value>
	public ushort GetPlatformId()
	{
		return this.platformId;
	}

	/// Gets the encoding id of the selected character map.
	/// <value>The encoding id.</value>
	public ushort GetEncodingId()
	{
		return this.encodingId;
	}

	/// Gets all character codes.
	/// <value>The character codes.</value>
	public List<uint> GetAllCodes()
	{
		return this.codesProvider();
	}

	/// Gets glyph by its id
	/// <param name="glyphId">The glyph id.</param>
	/// <returns>The glyph.</returns>
	public Glyph GetGlyphById(GlyphId glyphId)
	{
		return this.glyphLookup(glyphId);
	}

	/// Gets the glyph index associated with a character code
	/// <param name="unicode">The character code.</param>
	/// <returns>The glyph index.</returns>
	public uint GetGlyphIndex(uint unicode)
	{
		return this.codeToGlyphIndex(unicode);
	}

	/// <summary>
	/// New glyph ids are dense and follow the order of the old ids, with 0 kept for the notdef
	/// glyph. For example, old glyphs 0, 5, 9 and a component 7 become 0, 1 (5), 2 (7), 3 (9).
	/// </summary>
	private void BuildSubset(List<uint> codes)
	{
		SortedList<uint, uint> newIndexByOldIndex = new SortedList<uint, uint>();
		SortedList<uint, Glyph> collectedGlyphs = new SortedList<uint, Glyph>();
		foreach (uint unicode in codes)
		{
			uint glyphIndex = this.cmapSubtable.GetGlyphIndex(unicode);
			this.CollectGlyph(glyphIndex, collectedGlyphs);
		}
		// Slot 0 is always taken from the font and is kept even when no code maps to it.
		this.subsetGlyphs[0u] = this.font.GetGlyphById(0u);
		uint glyphIndexNew = 1u;
		foreach (uint glyphIndex2 in collectedGlyphs.Keys)
		{
			// Old glyph 0 already sits in slot 0, so it is not given a new id.
			if (glyphIndex2 != 0)
			{
				this.subsetGlyphs[glyphIndexNew] = collectedGlyphs[glyphIndex2];
				if (this.subsetGlyphs[glyphIndexNew].GetIdHolder() != Glyph.IdHolder.Empty)
				{
					this.subsetGlyphs[glyphIndexNew].GetIdHolder().SetId(new GlyphUInt32Id(glyphIndexNew));
				}
				newIndexByOldIndex[glyphIndex2] = glyphIndexNew;
				glyphIndexNew++;
			}
		}
		// Remapping can only run after every new id is assigned, since components may point to
		// glyphs numbered later.
		foreach (Glyph glyph in this.subsetGlyphs.Values)
		{
			CompositeGlyph compositeGlyph;
			if ((compositeGlyph = (glyph as CompositeGlyph)) != null)
			{
				this.RemapComponents(compositeGlyph, newIndexByOldIndex);
			}
		}
		foreach (uint unicode2 in codes)
		{
			uint glyphIndex3 = this.cmapSubtable.GetGlyphIndex(unicode2);
			// Codes that mapped to glyph 0 have no entry in the map; they keep glyph 0.
			this.subsetCodes[unicode2] = glyphIndex3 == 0 ? 0u : newIndexByOldIndex[glyphIndex3];
		}
	}

	private List<uint> IntersectCodes(List<uint> available, ICollection<uint> requested)
	{
		List<uint> list = new List<uint>();
		// Above 500 requested codes a sorted lookup replaces the linear List.Contains scan, which
		// costs available times requested.
		if (requested.Count > 500)
		{
			SortedList<uint, uint> lookup = new SortedList<uint, uint>();
			foreach (uint item in available)
			{
				lookup[item] = item;
			}
			foreach (uint item2 in requested)
			{
				if (lookup.ContainsKey(item2))
				{
					list.Add(item2);
				}
			}
			return list;
		}
		// The output keeps the order of the requested collection and keeps its duplicates.
		foreach (uint item3 in requested)
		{
			if (available.Contains(item3))
			{
				list.Add(item3);
			}
		}
		return list;
	}

	/// <summary>
	/// Components are followed recursively, so every glyph a composite needs enters the subset; the
	/// key check stops repeat visits.
	/// </summary>
	private void CollectGlyph(uint glyphIndex, SortedList<uint, Glyph> collected)
	{
		if (collected.ContainsKey(glyphIndex))
		{
			return;
		}
		GlyphUInt32Id glyphUInt32Id = new GlyphUInt32Id(glyphIndex);
		Glyph glyph = this.outlineFont.GetGlyphById(glyphUInt32Id);
		collected[glyphIndex] = glyph;
		CompositeGlyph compositeGlyph;
		if ((compositeGlyph = (glyph as CompositeGlyph)) == null)
		{
			return;
		}
		foreach (CompositeGlyphComponent component in compositeGlyph.Components)
		{
			// Component ids are assumed to be GlyphUInt32Id; any other id type throws on the cast.
			uint value = ((GlyphUInt32Id)component.Glyph.GetIdHolder().GetId()).Value;
			this.CollectGlyph(value, collected);
		}
	}

	private void RemapComponents(CompositeGlyph composite, SortedList<uint, uint> newIndexByOldIndex)
	{
		foreach (CompositeGlyphComponent component in composite.Components)
		{
			Glyph glyph = component.Glyph;
			uint value = ((GlyphUInt32Id)glyph.GetIdHolder().GetId()).Value;
			// Every component was collected, so its old id is expected to be in the map.
			uint value2 = newIndexByOldIndex[value];
			component.Glyph.GetIdHolder().SetId(new GlyphUInt32Id(value2));
			if (component.Glyph is CompositeGlyph)
			{
				this.RemapComponents((CompositeGlyph)component.Glyph, newIndexByOldIndex);
			}
		}
	}

	private uint GetSubsetGlyphIndex(uint unicode)
	{
		if (this.subsetCodes.ContainsKey(unicode))
		{
			return this.subsetCodes[unicode];
		}
		// Codes outside the subset map to glyph 0.
		return 0u;
	}

	private Glyph GetSubsetGlyph(GlyphId glyphId)
	{
		uint value = ((GlyphUInt32Id)glyphId).Value;
		if (this.subsetGlyphs.ContainsKey(value))
		{
			return this.subsetGlyphs[value];
		}
		// Ids outside the subset give null, not an exception.
		return null;
	}

	private List<uint> GetSubsetCodes()
	{
		List<uint> list = new List<uint>();
		foreach (uint key in this.subsetCodes.Keys)
		{
			list.Add(key);
		}
		return list;
	}

	private int GetFontGlyphCount()
	{
		return this.font.NumGlyphs;
	}

	private int GetSubsetGlyphCount()
	{
		// The subset list is null when no codes were requested, which gives zero here.
		if (this.subsetGlyphs == null)
		{
			return 0;
		}
		return this.subsetGlyphs.Count;
	}

	private delegate uint CodeToGlyphIndex(uint code);

	private delegate Glyph GlyphLookup(GlyphId glyphId);

	private delegate int CountFunc();

	private delegate List<uint> CodesProvider();
}
