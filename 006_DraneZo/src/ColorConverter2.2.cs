/*
 * Looks up named page sizes and uniform margins from two static tables filled once in the static
 * constructor, and adjusts either for orientation. One orientation string, the same as the first
 * alias name, returns the stored value untouched; any other string gives a rotated copy, and for
 * sizes that means width and height are swapped. Find(name) uses that unchanged orientation, so it
 * returns the table entry itself.
 */
using System.Collections.Generic;

internal sealed class ColorConverter2
{
    /// <summary>
    /// Keys come from StringTable5; an unknown name makes the indexer lookups in Find and
    /// FindMargins throw KeyNotFoundException.
    /// </summary>
    private static IDictionary<string, ExportSettings> sizes;
    private static IDictionary<string, IntRect> margins;

    static ColorConverter2()
    {
        Dictionary<string, ExportSettings> sizeTable = new Dictionary<string, ExportSettings>();
        sizeTable.Add(StringTable5.Lookup(-845044468), new ExportSettings(595, 791));
        sizeTable.Add(StringTable5.Lookup(-845035003), new ExportSettings(842, 1191));
        sizeTable.Add(StringTable5.Lookup(-845045892), new ExportSettings(595, 842));
        sizeTable.Add(StringTable5.Lookup(-845034996), new ExportSettings(420, 595));
        sizeTable.Add(StringTable5.Lookup(-845034989), new ExportSettings(298, 420));
        sizeTable.Add(StringTable5.Lookup(-845034982), new ExportSettings(612, 791));
        sizeTable.Add(StringTable5.Lookup(-845034963), new ExportSettings(612, 1009));
        sizeTable.Add(StringTable5.Lookup(-845034959), new ExportSettings(539, 720));
        sizeTable.Add(StringTable5.Lookup(-845034815), new ExportSettings(791, 1225));
        sizes = sizeTable;

        Dictionary<string, IntRect> marginTable = new Dictionary<string, IntRect>();
        marginTable.Add(StringTable5.Lookup(-845046013), new IntRect(0, 0, 0, 0));
        marginTable.Add(StringTable5.Lookup(-845034796), new IntRect(20, 20, 20, 20));
        marginTable.Add(StringTable5.Lookup(-844879079), new IntRect(30, 30, 30, 30));
        marginTable.Add(StringTable5.Lookup(-845034792), new IntRect(40, 40, 40, 40));
        margins = marginTable;
    }

    public static string[] GetAliasNames()
    {
        return new string[] { StringTable5.Lookup(-845046008), StringTable5.Lookup(-845046046) };
    }

    /// <summary>
    /// Returns the same nine keys as the size table, in a different order.
    /// </summary>
    public static string[] GetStandardSizeNames()
    {
        return new string[]
        {
            StringTable5.Lookup(-845044468),
            StringTable5.Lookup(-845045892),
            StringTable5.Lookup(-845034982),
            StringTable5.Lookup(-845035003),
            StringTable5.Lookup(-845034963),
            StringTable5.Lookup(-845034996),
            StringTable5.Lookup(-845034989),
            StringTable5.Lookup(-845034959),
            StringTable5.Lookup(-845034815)
        };
    }

    public static ExportSettings Find(string name)
    {
        return Find(name, StringTable5.Lookup(-845046008));
    }

    public static ExportSettings Find(string name, string orientation)
    {
        ExportSettings size = sizes[name];
        if (orientation.Equals(StringTable5.Lookup(-845046008)))
        {
            return size;
        }
        // Swaps the two dimensions through the constructor, so an entry built as (595, 791) comes
        // back as (791, 595).
        return new ExportSettings(size.GetHeight(), size.GetWidth());
    }

    public static ExportSettings Find(ExportSettings size, string orientation)
    {
        if (orientation.Equals(StringTable5.Lookup(-845046008)))
        {
            return size;
        }
        return new ExportSettings(size.GetHeight(), size.GetWidth());
    }

    public static IntRect FindMargins(string name)
    {
        return margins[name];
    }

    public static IntRect FindMargins(IntRect margin, string orientation)
    {
        if (orientation.Equals(StringTable5.Lookup(-845046008)))
        {
            return margin;
        }
        // Shifts each value one slot: Y moves to the first position and X to the last. The stored
        // margins are equal on all four sides, so rotating them gives an equal result.
        return new IntRect(margin.Y, margin.Width, margin.Height, margin.X);
    }
}
