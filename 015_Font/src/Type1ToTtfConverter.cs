/*
 * Turns a Type 1 font into a TrueType font: after the base font is created, the full and
 * PostScript names are copied from the font info, the head bounding box is set, and the glyph
 * table is rebuilt. The rebuild puts the NotDefId glyph first, taking it from the source or
 * drawing a box when none is found. It then adds each distinct named glyph in dictionary order and
 * encodes its Unicode value against the new glyph index. Metric-only Type 1 fonts skip the names
 * and the bounding box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;
using Aspose.Font.Type1;


internal sealed class Type1ToTtfConverter : TtfFontConverter
{
	private Type1Font _type1Font;

	/// <summary>
	/// The source must be a Type1Font; otherwise _type1Font is null and later calls fail.
	/// </summary>
	public Type1ToTtfConverter(Aspose.Font.Font font)
		: base(font)
	{
		_type1Font = SourceFont as Type1Font;
    }

    public override TtfFont ConvertToTtf()
    {
        TtfFont retVal = CreateBaseTtf();
        InitializeCoreTables(retVal);
        ApplyMetrics(retVal);
        InitializeAdditionalTables(retVal);
        return retVal;
    }


	protected override void ApplyMetrics(TtfFont font)
	{
		base.ApplyMetrics(font);
		// Metric-only fonts keep the base bounding box.
		if (!(_type1Font is Type1MetricFont))
		{
			FontBBox bBox = _type1Font.Metrics.FontBBox;
			font.TtfTables.HeadTable.SetXMin((short) bBox.XMin);
			font.TtfTables.HeadTable.SetXMax((short) bBox.XMax);
			font.TtfTables.HeadTable.SetYMin((short) bBox.YMin);
			font.TtfTables.HeadTable.SetYMax((short) bBox.YMax);
		}
	}


	#region /* AdditionalTables */

	private void InitializeCoreTables(TtfFont font)
	{
		if (_type1Font is Type1MetricFont) return;
		// Without version info or a body, no names are written.
		if (_type1Font.GetVersion() == null || _type1Font.GetVersion().GetBody() == null) return;

		FontInfo info = _type1Font.GetVersion().GetBody();
		if (!string.IsNullOrEmpty(info.GetFullName()))
		{
			font.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.FullName, info.GetFullName());
		}

		if (!string.IsNullOrEmpty(info.GetPostScriptName()))
		{
			// The PostScript name is written under the PostScript name id.
			font.TtfTables.NameTable.SetNameById(TtfNameTable.NameId.PostScriptName, info.GetPostScriptName());
        }
    }

	private void InitializeAdditionalTables(TtfFont ttfFont)
	{
        Type1Encoding encoding = _type1Font.Encoding as Type1Encoding;
        StringLookup dict = encoding.GetNamesDictionary();
       
        
        
        Glyph iGlyph = GetFirstGlyph(dict, ttfFont);
        
        if (iGlyph == null)
        {
            //create NotDef glyph
            FontBBox bBox = _type1Font.Metrics.FontBBox;
            

            // The synthesized box width is one unit inside the bbox, capped at UnitsPerEM, and 600
            // when that comes to 0: XMax 1000 with UnitsPerEM 1000 gives 999, and XMax 0 gives
            // 600.
            ushort xMax = (ushort)(bBox.XMax > 0 ? bBox.XMax - 1 : 0);        
            if (xMax > _type1Font.Metrics.UnitsPerEM)
            {
                xMax = (ushort)(_type1Font.Metrics.UnitsPerEM);
            }

            if (xMax==0)
            {
                xMax = 600;
            }

            // Height is YMax - 1, or UnitsPerEM when YMax is not positive.
            ushort yMax = (ushort)(bBox.YMax > 0 ? bBox.YMax - 1 : _type1Font.Metrics.UnitsPerEM);
        
            iGlyph = FontMetricsHelper.CreateBoxGlyph(xMax, yMax);
        }



        // Clearing first makes the NotDefId glyph the first glyph added to the table.
        ttfFont.TtfTables.GlyfTable.Clear();
        ttfFont.GetNextGlyphId(iGlyph);

        Dictionary<string, string> order = new Dictionary<string, string>();

        // Absolutely required glyphs
        order.Add(GlyphStringId.NotDefId.Value, GlyphStringId.NotDefId.Value);


        // Seeding order with the NotDefId name keeps the dictionary's own entry for it from being
        // added twice; names whose glyph is not found stay out of order, so a later repeat of the
        // same name is tried again.
        foreach (int index in dict.Keys)
        {
            string glyphName = dict[index];
            if (!order.ContainsKey(glyphName))
            {
                GlyphId glyphId = new GlyphStringId(glyphName);
                Glyph glyph = GetGlyph(glyphId, ttfFont);
                
                if (glyph!=null)
                {
                    ushort ttfIndex = ttfFont.GetNextGlyphId(glyph);
                    // Each added glyph is encoded under the Unicode value its name maps to in the
                    // source encoding.
                    uint unicode = encoding.GidToUnicode(glyphId);
                    ttfFont.Encoding.Encode(ttfIndex, (ushort)unicode);
                    order.Add(glyphName, glyphName);
                }
            }
        }
    }

    private Glyph GetFirstGlyph(StringLookup names, TtfFont ttfFont)
    {
        
        // Returns the glyph of the first name equal to NotDefId, or null when no name matches,
        // which makes the caller draw a box glyph.
        foreach (int counter in names.Keys)
        {
            GlyphId glyphId = new GlyphStringId(names[counter]);

            if (glyphId.Equals(GlyphStringId.NotDefId))
            {
                return GetGlyph(glyphId, ttfFont);
            }
        }

        return null;
    }
	#endregion
}
