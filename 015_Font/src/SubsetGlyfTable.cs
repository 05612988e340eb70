using System;
using System.IO;
using Aspose.Font.Glyphs;

/// <summary>
/// Glyphs table writer for subset
/// </summary>
internal sealed class SubsetGlyfTable : Aspose.Font.TtfTables.TtfGlyfTable
{
    /// <summary>
    /// Font whose glyph cache defines the subset
    /// </summary>
    private GlyphCachingTtfFont m_glyphTables;

    /// <summary>
    /// Sets the font whose glyph cache defines the subset
    /// </summary>
    /// <param name="font">
    /// Font with glyph cache
    /// </param>
    internal void SetGlyphTables(GlyphCachingTtfFont font)
    {
        m_glyphTables = font;
    }

    /// <inheritdoc/>
    public override bool ContainsGlyph(int index)
    {
        if (this.m_glyphTables.GetGlyphCache().HasKey(index))
        {
            return GetFont().GetTables().GlyfTable.ContainsGlyph(index);
        }
        else
        {
            return false;
        }
    }

    /// <inheritdoc/>
    public override Glyph GetGlyph(uint index)
    {
        if (this.m_glyphTables.GetGlyphCache().HasKey((int)index))
        {
            return GetFont().GetTables().GlyfTable.GetGlyph(index);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Save this table to font
    /// </summary>
    /// <param name="glyphTable">
    /// Glyph table data
    /// </param>
    /// <param name="tableLength">
    /// Table length
    /// </param>
    /// <param name="checkSum">
    /// Check sum for this table
    /// </param>
    internal override void WriteTableData(out byte[] glyphTable, out uint tableLength, out uint checkSum)
    {
        int i;
        uint offset, lastOffset;
        using (BinaryFontReader reader = new BinaryFontReader(GetFont().GetData()))
        {
            tableLength = 0;
            foreach (int number in m_glyphTables.GetGlyphCache().Keys)
            {
                lastOffset = TtfTables.LocaTable.Offsets[number];
                offset = TtfTables.LocaTable.Offsets[number + 1];
                tableLength += (uint)Math.Abs((int)(offset - lastOffset));
            }

            using (MemoryStream tempStream = new MemoryStream())
            using (BigEndianWriter writer = new BigEndianWriter(tempStream, true))
            {
                byte[] buffer = new byte[256];
                for (i = 0; i < TtfTables.LocaTable.Offsets.Count; i++)
                {
                    if (m_glyphTables.GetGlyphCache().HasKey(i))
                    {
                        offset = TtfTables.LocaTable.Offsets[i];
                        uint offsetNext = TtfTables.LocaTable.Offsets[i + 1];

                        reader.SeekTo(TtfTables.GlyfTable.Offset + offset);
                        int length = Math.Abs((int)(offsetNext - offset));
                        if (buffer.Length < length)
                        {
                            buffer = new byte[length];
                        }

                        reader.ReadBytesInto(length, buffer, 0);
                        writer.WriteBytes(buffer, length);
                    }
                }

                FromTableData(writer, tempStream, out glyphTable, out tableLength, out checkSum);
            }
        }
    }
}
