/*
 * Builds a table of distinct workbook fonts, plus a map from each font's key to its position in
 * that table. A font is a duplicate when IsSameFont matches an earlier entry and the scheme types
 * agree. A duplicate is not added; its key maps to the first matching entry's index instead.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class FontDeduplicator
{
    internal ArrayList fonts;
    internal Hashtable indexMap;

    internal FontDeduplicator()
    {
        fonts = new ArrayList();
        indexMap = new Hashtable();
    }

    internal static FontDeduplicator BuildFontTable(Workbook workbook)
    {
        FontDeduplicator table = new FontDeduplicator();
        foreach (Font font in workbook.Worksheets.GetFonts())
        {
            bool found = false;
            for (int i = 0; i < table.fonts.Count; i++)
            {
                Font existing = (Font)table.fonts[i];
                if (font.IsSameFont(existing) && font.SchemeType == existing.SchemeType)
                {
                    found = true;
                    // A key that is already mapped keeps its first index; this check also stops
                    // Hashtable.Add from throwing on a repeated key.
                    if (table.indexMap.Contains(font.GetKey()))
                    {
                        break;
                    }
                    table.indexMap.Add(font.GetKey(), i);
                    break;
                }
            }
            if (!found)
            {
                int index = table.fonts.Add(font);
                if (!table.indexMap.Contains(font.GetKey()))
                {
                    table.indexMap.Add(font.GetKey(), index);
                }
            }
        }
        return table;
    }
}
