/*
 * Writes a byte table that inverts a code-to-glyph map. After a leading zero byte and a count
 * byte, entry k holds the code whose glyph is k, or zero if none. Each Refresh writes the whole
 * table again.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class SymbolTableWriter : IRefreshable
{
    private LookupTables tables;

    private BitWriter3 writer;

    public SymbolTableWriter(LookupTables tables, BitWriter3 writer)
    {
        this.tables = tables;
        this.writer = writer;
    }

    public void Refresh()
    {
        writer.WriteByte(0);
        SortedDictionary<ushort, ushort> sortedDictionary = new SortedDictionary<ushort, ushort>();
        // Code 0 is skipped, as are codes mapped to glyph 0.
        for (ushort code = 1; code < tables.codeToGlyph.Length; code++)
        {
            if (tables.codeToGlyph[code] != 0)
            {
                // Two codes mapping to the same glyph make Add throw ArgumentException.
                sortedDictionary.Add(tables.codeToGlyph[code], code);
            }
        }
        if (sortedDictionary.Count == 0)
        {
            writer.WriteByte(0);
        }
        else
        {
            ushort maxKey = GetMaxKey(sortedDictionary);
            // Example: codeToGlyph[65]=3 and codeToGlyph[66]=1 give the sorted map {1:66, 3:65},
            // so the output is 0, 3, 66, 0, 65. The byte casts truncate values above 255.
            writer.WriteByte((byte)maxKey);
            for (ushort key = 1; key < maxKey + 1; key++)
            {
                if (sortedDictionary.ContainsKey(key))
                {
                    writer.WriteByte((byte)sortedDictionary[key]);
                }
                else
                {
                    writer.WriteByte(0);
                }
            }
        }
    }

    private ushort GetMaxKey(SortedDictionary<ushort, ushort> map)
    {
        return Enumerable.Max(map.Keys);
    }
}
