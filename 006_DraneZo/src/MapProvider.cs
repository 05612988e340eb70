using System.Collections.Generic;

internal sealed class MapProvider : ISortedTableProvider
{
    private BigEndianReader reader;
    private BitFlagsHolder flags;

    public MapProvider(BigEndianReader reader, BitFlagsHolder flags)
    {
        this.reader = reader;
        this.flags = flags;
    }

    /// <summary>
    /// Each call returns a new, empty map with ordinal string-key ordering.
    /// </summary>
    public SortedDictionary<string, FontWriter2.TableEntry> CreateSortedMap()
    {
        return new SortedDictionary<string, FontWriter2.TableEntry>(System.StringComparer.Ordinal);
    }

    /// <summary>
    /// Returns the flags holder passed to the constructor as the host.
    /// </summary>
    public ImageHeader3 GetHost()
    {
        return flags;
    }
}
