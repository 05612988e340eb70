/*
 * Replaces the glyph at a position in the current item with the first glyph ID of its matching row
 * in a glyph table, and advances the position only when that replacement happens.
 */
using Aspose.Font.Glyphs;

internal sealed class CMapGlyphReader : SubstitutionBase
{
    private GlyphTable glyphTable;

    internal CMapGlyphReader(GlyphTable table)
    {
        glyphTable = table;
    }

    public bool TryReadGlyph(FontContext2 context, ref int position)
    {
        // hip returns -1 when the root has no row for this glyph ID.
        int rowIndex = glyphTable.GetRoot().hip(context.GetCurrentItem().dlx(position).GlyphId());
        bool notFound = rowIndex == -1;
        if (notFound)
        {
            return false;
        }
        // A row with no entries is treated like a miss, and position stays where it was.
        bool isEmptyRow = glyphTable.GetRows()[rowIndex].Count < 1;
        if (isEmptyRow)
        {
            return false;
        }
        GlyphId glyphId = new GlyphUInt32Id(glyphTable.GetRows()[rowIndex][0]);
        context.GetCurrentItem()[position] = new GlyphInfo(glyphId);
        position++;
        return true;
    }
}
