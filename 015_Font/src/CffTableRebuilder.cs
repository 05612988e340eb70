/*
 * Turns the converter's CFF font into parts of a TrueType font. BuildGlyphMap saves the CFF font's
 * bytes as a CFF table. Unless the font is CID-keyed or has no glyphs, it then passes code and
 * glyph id pairs to the cmap table's mwy and gathers glyph names for the post table.
 * ApplyFontMetrics runs the base step and then sets maxp from the CFF glyph count.
 */
using System.Collections.Generic;
using System.IO;
using Aspose.Font.Sources;
using Aspose.Font.TtfCommon;

internal sealed class CffTableRebuilder : CffToTtfConverter2
{
    protected override void BuildGlyphMap(Aspose.Font.Ttf.TtfFont font)
    {
        byte[] cffData;

        using (var stream = new MemoryStream())
        {
            this.cffFont.Save(stream);

            cffData = stream.ToArray();
        }

        Aspose.Font.TtfTables.TtfCffTable cffTable =
            new Aspose.Font.TtfTables.TtfCffTable(font.TtfTables, font);

        cffTable.SetCffSource
                (new ByteContentStreamSource(cffData));

        font.TtfTables.nll(cffTable);

        font.mtt(FontSaveMode.Cff);

        font.TtfTables.nle(null);

        font.TtfTables.nld(null);

        // prepare cmap and post tables
        if (this.cffFont.IsCidKeyedFont)
        {
            // CID-keyed fonts stop here, so they get neither cmap entries nor a post table.
            return;
        }

        if (this.cffFont.NumGlyphs != 0)
        {
            font.TtfTables.CMapTable.mwy(0xFFFF, 0); // .notdef

            var mm = this.cffFont.mjj().hho();
            var csData = this.cffFont.mjj().hhn();

            Dictionary<string, uint> postTableMap = new Dictionary<string, uint>();

            postTableMap.Add(Aspose.Font.Glyphs.GlyphStringId.NotDefId.Value, 0);

            // Index i is a code and its entry is a glyph id; zero entries are skipped. If
            // LowerTable[65] is 3, mwy gets (65, 3), and glyph 3's SID name is recorded when 3 is
            // below the primary-words length.
            for (uint i = 0; i < mm.LowerTable.Length; i++)
            {
                var gid = mm.LowerTable[i];
                if (gid == 0)
                {
                    continue;
                }

                font.TtfTables.CMapTable.mwy(i, gid);

                if (gid < csData.GetPrimaryWords().Length)
                {
                    string gidName = this.cffEncoding.GetSidName
                                                   (csData.GetPrimaryWords()[gid]);

                    // The first glyph seen for a name wins, and .notdef keeps glyph 0 because it
                    // was added first.
                    if (!postTableMap.ContainsKey(gidName))
                    {
                        postTableMap.Add(gidName, gid);
                    }
                }
            }

            // done
            this.AddPostTable(font, postTableMap);
        }
    }

    protected override void ApplyFontMetrics(Aspose.Font.Ttf.TtfFont font)
    {
        base.ApplyFontMetrics(font);

        this.UpdateMaxProfile(font);
    }

    protected void UpdateMaxProfile(Aspose.Font.Ttf.TtfFont font)
    {
        font.TtfTables.MaxpTable.SetNumGlyphs((ushort)this.cffFont.NumGlyphs);
        font.TtfTables.MaxpTable.SetTableVersion(new Version16Dot16((ushort)0, (ushort)0x5000));
    }
}
