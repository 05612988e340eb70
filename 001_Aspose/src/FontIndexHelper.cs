/*
 * Produces font-table indexes for formatting overlays. GetOrAddFontIndex builds a Font, sets it
 * with cfeq(10.0), applies the overlay's own settings and hands the result to FindOrAddFont.
 * FindOrAddFont reuses the index of an equal font already in the workbook's table, or appends the
 * font with a newly assigned index.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing.Texts;

internal sealed class FontIndexHelper
{
    public FontIndexHelper()
    {
    }

    internal static int GetOrAddFontIndex(StyleOverlay element, WorksheetCollection worksheets)
    {
        // A plain Font is built when the overlay has no rich-text runs; otherwise a TextOptions
        // instance is used in its place.
        Font myFont = ((element.RichTextRuns == null) ? new Font(worksheets, null, false, true)
            : (Font)new TextOptions(worksheets, null));
        myFont.cfeq(10.0);
        element.ApplyToFont(myFont);
        return FindOrAddFont(myFont, worksheets);
    }

    internal static int FindOrAddFont(Font font, WorksheetCollection worksheets)
    {
        FontTable cjfg = worksheets.cjfg();
        // Linear scan: the first entry that cetm reports as matching wins, so any later duplicate
        // is never returned.
        for (int i = 0; i < cjfg.Count; i++)
        {
            Font font2 = cjfg[i];
            if (font.cetm(font2))
            {
                return font2.cfev();
            }
        }

        // With up to 3 fonts the new index equals Count; from 4 on it is Count+1. For example,
        // Count 2 gives index 2, and Count 4 gives index 5, so index 4 is never assigned by this
        // method.
        if (cjfg.Count > 3)
        {
            font.cfet(cjfg.Count + 1);
        }
        else
        {
            font.cfet(cjfg.Count);
        }
        cjfg.AddFont(font);
        // Returns the index assigned above.
        return font.cfev();
    }
}
