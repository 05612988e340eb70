using System.Collections.Generic;

/// <summary>
/// Reads from Offset, big-endian: an entry count, a pair count, count - 1 codes, then pairs of two
/// UInt16 values each.
/// </summary>
internal sealed class CoverageTable : IRecord2
{
    private int backSz;
    private readonly List<ushort> chars = new List<ushort>();
    private readonly List<IndexPair> info = new List<IndexPair>();


    public CoverageTable()
    {
    }

    internal int GetEntryCount()
    {
        return backSz;
    }

    private void SetEntryCount(int backSz)
    {
        this.backSz = backSz;
    }

    internal int GetPairCount()
    {
        return info.Count;
    }

    internal int GetCodeCount()
    {
        return chars.Count;
    }

    internal ushort[] GetCodes()
    {
        return chars.ToArray();
    }

    /// <summary>
    /// 	Gets the index pair at the given position
    /// </summary>
    /// <param name="index">The position of the pair</param>
    /// <returns>The index pair</returns>
    public IndexPair GetPair(int index)
    {
        return info[index];
    }

    /// <summary>
    /// 	Gets the code at the given position
    /// </summary>
    /// <param name="index">The position of the code</param>
    /// <returns>The code</returns>
    public ushort GetCode(int index)
    {
        return chars[index];
    }

    public override void ReadFrom(BigEndianReader2 binaryReader)
    {
        binaryReader.Seek(Offset);
        SetEntryCount(binaryReader.ReadUInt16());

        int sizeOfCharInfo = binaryReader.ReadUInt16();
        // Reads one fewer code than the entry count. For example, 5 gives 4 codes, and a count of
        // 0 reads none.
        for (int i = 0; i < GetEntryCount() - 1; i++)
        {
            chars.Add(binaryReader.ReadUInt16());
        }

        for (int i = 0; i < sizeOfCharInfo; i++)
        {
            info.Add(new IndexPair(
                binaryReader.ReadUInt16(), binaryReader.ReadUInt16()));
        }

        // Pairs are linked only after all of them have been read.
        IRecord2.LinkPairs(info, GetEntryCount());
    }
}
