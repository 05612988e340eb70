/*
 * Builds a TrueType font from a CFF-based source font in a fixed sequence: create a base font,
 * then fill in name-table strings, style bits, head and post metrics, the glyph and character
 * maps, and finally OS/2 and head metrics. Strings come from the CFF top dictionary through the
 * encoding's SID lookup. The order matters: post-table values set while applying metrics are
 * copied into the post table rebuilt during glyph mapping, and OS/2 metrics are computed from the
 * cmap filled just before them. Non-CID fonts get cmap entries and glyph names, while CID-keyed
 * fonts only have their glyphs copied in order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Font;
using Aspose.Font.Cff;
using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;
using Aspose.Font.TtfCMapFormats;


/// <summary>
/// Converts OTF to TTF
/// </summary>
internal class CffToTtfConverter2 : TtfFontConverter
{
	/// <summary>
	/// Font to convert. Should be CFF OpenType or CID-keyed CFF font
	/// </summary>
	protected CffFont cffFont;
	/// <summary>
	/// Encoding of the source font, used to turn top-dictionary and charset SIDs into strings.
	/// </summary>
	protected CffEncoding cffEncoding;

	/// <summary>
	/// Matches optional leading non-digits, a Major digit run, at least one non-digit separator, an
	/// optional Minor digit run and trailing non-digits; "Version 3.12" gives Major 3 and Minor 12,
	/// while a string of digits alone fails because the separator is required.
	/// </summary>
	private static Regex versionTemplate1 = new Regex(@"^\D{0,}(?<Major>\d{1,})\D{1,}(?<Minor>\d{0,})\D{0,}$");
	/// <summary>
	/// Same pattern, used by ApplyHeadMetrics when the version string does not parse as a float.
	/// </summary>
	private static Regex versionTemplate2 = new Regex(@"^\D{0,}(?<Major>\d{1,})\D{1,}(?<Minor>\d{0,})\D{0,}$");
	
	/// <summary>
	/// The source must be a CffFont: otherwise the cast yields null and reading its Encoding
	/// throws.
	/// </summary>
	public CffToTtfConverter2(Aspose.Font.Font font)
		: base(font)
	{
		cffFont = SourceFont as CffFont;
		cffEncoding = cffFont.Encoding as CffEncoding;
    }

    public override TtfFont ConvertToTtf()
    {
        TtfFont iTtfFont = CreateBaseTtf();
        ApplyNameTable(iTtfFont);
        ApplyStyle(iTtfFont);
        ApplyMetrics(iTtfFont);
        // Runs after ApplyMetrics so the post-table values written there can be carried into the
        // rebuilt post table, and before ApplyFontMetrics, which reads the filled cmap.
        BuildGlyphMap(iTtfFont);
        ApplyFontMetrics(iTtfFont);
        return iTtfFont;
    }

    protected void ApplyNameTable(TtfFont ttfFont)
    {
        ttfFont.FontName = SourceFont.FontName;

        // The source family wins and the base font's own family is the fallback; with neither, the
        // entry is left unchanged.
        if (SourceFont.FontFamily != null) ttfFont.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.FontFamily, SourceFont.FontFamily);
        else if (ttfFont.FontFamily != null) ttfFont.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.FontFamily, ttfFont.FontFamily);

        // The unique ID is set to the family name read back from the TTF font.
        ttfFont.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.UniqueFontId, ttfFont.FontFamily);

        FontParseState topDict = cffFont.GetCffTables().GetTopDict();

        if (topDict.ThirdIndex() != -1 || topDict.SecondIndex() != -1)
        {
            // The two strings are joined with no separator, SecondIndex first, and either may be
            // absent.
            string copyright = string.Empty;
            if (topDict.SecondIndex() != -1) copyright = cffEncoding.GetSidName(topDict.SecondIndex());
            if (topDict.ThirdIndex() != -1) copyright += cffEncoding.GetSidName(topDict.ThirdIndex());

            ttfFont.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.CopyrightNotice, copyright);
        }
       
        if (topDict.FirstIndex() != -1)
        {
            ttfFont.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.Version, cffEncoding.GetSidName(topDict.FirstIndex()));
        }

        if (topDict.Weight() != -1)
        {
            // ApplyWeightClass writes the OS/2 fsType from the leading number of this string.
            ApplyWeightClass(cffEncoding.GetSidName(topDict.Weight()), ttfFont);
        }

        if (topDict.SixthIndex() != -1)
        {
            ushort os2Weight = FontMetricsHelper.ParseWeight(cffEncoding.GetSidName(topDict.SixthIndex()));
            // ParseWeight returns 0 for a string it does not recognise, in which case the existing
            // usWeightClass is kept.
            if (os2Weight != 0)
            {
                ttfFont.TtfTables.Os2Table.SetUsWeightClass(os2Weight);
            }
        }
    }

    protected void ApplyStyle(TtfFont ttfFont)
    {
        ttfFont.Style = SourceFont.Style;

        // FontStyle is read after Style is assigned, so the bits below follow the source font's
        // style.
        if ((ttfFont.FontStyle & FontStyle.Bold) != 0)
        {
            // Bold sets macStyle bit 0 and fsSelection bit 5.
            ttfFont.TtfTables.HeadTable.SetMacStyle((ushort)ComparisonHelpers.WithBitSet(ttfFont.TtfTables.HeadTable.MacStyle, 0));
            ttfFont.TtfTables.Os2Table.SetFsSelection((ushort)ComparisonHelpers.WithBitSet(ttfFont.TtfTables.Os2Table.FSSelection, 5));
        }

        if ((ttfFont.FontStyle & FontStyle.Italic) != 0)
        {
            // Italic sets macStyle bit 1 and fsSelection bit 0.
            ttfFont.TtfTables.HeadTable.SetMacStyle((ushort)ComparisonHelpers.WithBitSet(ttfFont.TtfTables.HeadTable.MacStyle, 1));
            ttfFont.TtfTables.Os2Table.SetFsSelection((ushort)ComparisonHelpers.WithBitSet(ttfFont.TtfTables.Os2Table.FSSelection, 0));
        }
    }

    protected override void ApplyMetrics(TtfFont font)
    {
        base.ApplyMetrics(font);

        FontParseState topDict = cffFont.GetCffTables().GetTopDict();
        // The box is copied only when it differs from the library default, and each coordinate is
        // cast to short.
        if (!cffFont.Metrics.FontBBox.IsEqual(FontDefaults.DefaultBBox))
        {
            FontBBox bBox = cffFont.Metrics.FontBBox;
            font.TtfTables.HeadTable.SetXMin((short) bBox.XMin);
            font.TtfTables.HeadTable.SetXMax((short) bBox.XMax);
            font.TtfTables.HeadTable.SetYMin((short) bBox.YMin);
            font.TtfTables.HeadTable.SetYMax((short) bBox.YMax);
        }

        // The values 50 and -100 are treated as unset, so the base post-table values remain when
        // the top dictionary holds them.
        if (topDict.MaxBound() != 50)
        {
            font.TtfTables.PostTable.SetUnderlineThickness((short) topDict.MaxBound());
        }
        if (topDict.MinBound() != -100)
        {
            font.TtfTables.PostTable.SetUnderlinePosition((short) topDict.MinBound());
        }
        if (topDict.IsDirty())
        {
            font.TtfTables.PostTable.SetIsFixedPitch(1u);
        }

        // A zero offset leaves the italic angle untouched.
        if (topDict.Offset() != 0)
        {
            font.TtfTables.PostTable.SetItalicAngle(topDict.Offset());
        }
    }

	protected void ApplyWeightClass(string version, TtfFont ttfFont)
	{
		// Only the Major group is used, so "2.5" writes fsType 2; Convert.ToUInt16 throws
		// OverflowException for a digit run above 65535.
		Match match = versionTemplate1.Match(version);
		if (match.Success)
		{
			string major = match.Groups["Major"].Value;
			if (!string.IsNullOrEmpty(major))
			{
				ttfFont.TtfTables.Os2Table.SetFsType(System.Convert.ToUInt16(major));
			}
        }
    }

    /// <summary>
    /// Adds necessary tables
    /// </summary>
    /// <param name="ttfFont">Ttf font to update</param>
    protected virtual void BuildGlyphMap(TtfFont ttfFont)
    {
        // Non-CID fonts get cmap entries and a glyph-name post table; CID-keyed fonts only get
        // their glyphs copied.
        if (!cffFont.IsCidKeyedFont)
        {
            CreateCmap(ttfFont);
        }
        else
        {
            LinearizeGlyphSet(ttfFont);
        }
    }

	/// <summary>
	/// Updates cmap table, copy non CID CFF Otf
	/// </summary>
	/// <param name="ttfFont"></param>
	private void CreateCmap(TtfFont ttfFont)
	{
		// Add Standard encoding to Unicode mapping
		SortedDictionary<uint, uint> staMap = new SortedDictionary<uint, uint>();
		ByteMappingTables encodingTables = cffFont.GetCffTables().GetStandardEncodingTable();
		// Charset words give each glyph's SID, indexed by glyph number.
		WordTable encTable = cffFont.GetCffTables().GetCharsetTable();

		// staMap inverts the lower table, so each non-zero entry value becomes a key mapped to its
		// index (LowerTable[65] = 34 yields 34 → 65); Add throws on a repeated key, so non-zero
		// entries must be distinct.
		for (uint i = 0; i < encodingTables.LowerTable.Length; i++)
		{
			if (encodingTables.LowerTable[i] != 0)
			{
				staMap.Add((uint)encodingTables.LowerTable[i], i);
			}
		}

		int glyphsNumber = cffFont.NumGlyphs;
		ResetGlyphTables(ttfFont);
        
		uint unicode;
		string name;
		ushort glyphId;

		// Absolutely required glyphs
		Dictionary<string, uint> order = new Dictionary<string, uint>();
		// Glyph 0 is added first, mapped at 65535 in the cmap and recorded under the NotDefId name
		// for the post table.
		Glyph glyph = GetGlyph(new GlyphUInt32Id(0u), ttfFont);
		glyphId = ttfFont.GetNextGlyphId(glyph);
		ttfFont.TtfTables.CMapTable.Insert(65535u, glyphId);
		order.Add(GlyphStringId.NotDefId.Value, glyphId);

		name = null;
		// Starting at 1 skips glyph 0, which is already added; when NumGlyphs is 0 or 1, only
		// glyph 0 is present.
		for (uint i = 1; i < glyphsNumber; i++)
		{
			glyph = GetGlyph(new GlyphUInt32Id(i), ttfFont);

			// Insert glyph to TTf font
			glyphId = ttfFont.GetNextGlyphId(glyph);

			// Add glyph to ordering
			if (i < encTable.GetPrimaryWords().Length)
			{
				// Glyphs beyond the charset get no name, and when two glyphs share a name, the
				// first keeps it in the ordering.
				name = cffEncoding.GetSidName(encTable.GetPrimaryWords()[i]);
				if (!order.ContainsKey(name)) order.Add(name, glyphId);
			}
			else
			{
				name = null;
			}

			// The Standard Encoding mapping takes precedence; only glyphs it does not cover fall
			// back to the Unicode value derived from the glyph name, where 0 means no value and no
			// entry is added.
			if (staMap.ContainsKey(i))
			{
				ttfFont.TtfTables.CMapTable.Insert(staMap[i], glyphId);
			}
			else
			{
				if (name != null)
				{
					unicode = CodePointClassifier.GetInstance().GetUnicodeValue(name);
					if (unicode != 0) ttfFont.TtfTables.CMapTable.Insert(unicode, glyphId);
					}
				}
			}

		// The name ordering becomes the glyph-name list of a new post table.
		AddPostTable(ttfFont, order);
	}

	/// <summary>
	/// Copies glyphs of CID CFF Otf in order
	/// </summary>
	/// <param name="ttfFont"></param>
	private void LinearizeGlyphSet(TtfFont ttfFont)
	{
		// Clearing glyf and re-adding glyph 0 at 65535 keeps the source glyph order, and no other
		// cmap entries are added.
		int glyphsNumber = SourceFont.NumGlyphs;
        ttfFont.TtfTables.GlyfTable.Clear();
        
		ttfFont.TtfTables.CMapTable.Remove(65535u);

		Glyph iGlyph = GetGlyph(new GlyphUInt32Id(0u), ttfFont);
		ushort glyphId = ttfFont.GetNextGlyphId(iGlyph);
		ttfFont.TtfTables.CMapTable.Insert(65535u, glyphId);

		for (uint i = 1; i < glyphsNumber; i++)
		{
			iGlyph = GetGlyph(new GlyphUInt32Id(i), ttfFont);
			ttfFont.GetNextGlyphId(iGlyph);
		}
	}

	/// <summary>
	/// Adds post table
	/// </summary>
	/// <param name="ttfFont"></param>
	/// <param name="order"></param>
	protected void AddPostTable(TtfFont ttfFont, Dictionary<string, uint> order)
	{
		// The new table is built from the name ordering; its metric fields are copied from the
		// existing post table, which ApplyMetrics has already filled, because the replacement
		// would otherwise drop them.
		TtfPostTable postTable = new TtfPostTable(ttfFont.TtfTables, ttfFont, order);
        
		if (ttfFont.TtfTables.PostTable != null)
		{
			TtfPostTable sourcePostTable = ttfFont.TtfTables.PostTable;

			postTable.SetUnderlineThickness(sourcePostTable.UnderlineThickness);
			postTable.SetUnderlinePosition(sourcePostTable.UnderlinePosition);
			postTable.SetIsFixedPitch(sourcePostTable.IsFixedPitch);
			postTable.SetItalicAngle(sourcePostTable.ItalicAngle);
		}

        ttfFont.TtfTables.AddOrReplaceTable(postTable);
	}

    protected virtual void ApplyFontMetrics(TtfFont  font)
    {
        ApplyOs2Metrics(font);
        ApplyHeadMetrics(font);
    }

    protected void ApplyOs2Metrics(TtfFont  ttfFont)
    {
        Os2MetricsUpdater cmapsUpdater = new Os2MetricsUpdater(ttfFont);

        // Skipped when no Unicode subtable or no OS/2 table is found.
        TtfCMapFormatBaseTable unicodeTable = ttfFont.TtfTables.CMapTable.FindUnicodeTable();
        TtfOs2Table os2Table = ttfFont.TtfTables.Os2Table;

        if (unicodeTable != null && os2Table != null)
        {
            cmapsUpdater.FillOs2Metrics(os2Table, unicodeTable, ttfFont.TtfTables.MaxpTable);
        }
    }

    protected void ApplyHeadMetrics(TtfFont ttfFont)
    {
        Match match;
        FontParseState topDict = cffFont.GetCffTables().GetTopDict();

        //Update revision
        if (topDict.FirstIndex() != -1)
        {
            //Update table
            string version = cffEncoding.GetSidName(topDict.FirstIndex());

            float revision;
            // A plain number such as "1.5" becomes the revision directly; otherwise the pattern
            // splits major and minor, so "Version 2.5a" gives 2 + 0.5 = 2.5, and both parts must
            // be present.
            if (float.TryParse(version, out revision))
            {
                ttfFont.TtfTables.HeadTable.SetRevision(revision);
            }
            else
            {
                match = versionTemplate2.Match(version);
                if (match.Success)
                {
                    string majorValue = match.Groups["Major"].Value;
                    string minorValue = match.Groups["Minor"].Value;

                    if (!string.IsNullOrEmpty(majorValue) && !string.IsNullOrEmpty(minorValue))
                    {
                        int major = Convert.ToInt32(majorValue);
                        int minor = Convert.ToInt32(minorValue);

                        ttfFont.TtfTables.HeadTable.SetRevision(major + FormatMinorVersion(minor));
                    }
                }
            }
        }

        //Update Flags
        ttfFont.TtfTables.HeadTable.SetFlags((ushort)ComparisonHelpers.WithBitSet(ttfFont.TtfTables.HeadTable.Flags, 12));
        // Head flags bit 12 and direction hint 2 are written for every font, whether or not a
        // version string exists.
        ttfFont.TtfTables.HeadTable.SetFontDirectionHint(2);
    }

	/// <summary>
	/// Converts the minor version number to a fraction below one
	/// </summary>
	/// <param name="minor"></param>
	/// <returns></returns>
	private float FormatMinorVersion(int minor)
	{
		// Divides by 10 until the value is at most 0.99: 5 → 0.5, 25 → 2.5 → 0.25, 100 → 0.1; 0
		// stays 0, so the revision is the major number alone.
		float retVal = minor;
		while (retVal > 0.99)
			retVal /= 10f;
		return retVal;
	}
}
