/// <summary>
/// Reads a table from a font binary stream, keeping a page number and an array of packed 32-bit
/// entries. Through IPageIndex it exposes that number and reports its node kind.
/// </summary>
internal sealed class ValueRecordTable : IPageIndex
{
    private PackedBytes[] entries;
    private int pageNumber;

    internal void ReadTable(FontBinaryReader reader)
    {
        pageNumber = reader.ReadInt32();
        // This 16-bit value is read only to advance the stream; the order of reads must match the
        // table layout.
        reader.ReadInt16();
        int num = reader.ReadInt16();
        entries = new PackedBytes[num];
        for (int i = 0; i < num; i++)
        {
            entries[i] = new PackedBytes(reader.ReadInt32());
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int __nafeac7f80349f18be500cfe0()
    {
        return pageNumber;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetPageNumber(int value)
    {
        pageNumber = value;
    }

    nof IPageIndex.GetPageNode()
    {
        return nof.ValueRecordTable;
    }

    internal PackedBytes[] GetEntries()
    {
        return entries;
    }
}
