/// <summary>
/// Maps codes to indices using two formats read through registered handlers. The list format maps
/// the i-th code read to index i. The range format maps each code in an inclusive start..end range
/// to firstIndex plus its offset. Lookups go through the cazy dictionary and FindMappedValue.
/// </summary>
internal sealed class RemapTable : DispatchableEvent
{
    #region Constructors

    internal RemapTable(long width, long height) : base(width, height)
    {
        RegisterHandlers();
    }

    internal RemapTable(long length) : base(length)
    {
        RegisterHandlers();
    }

    #endregion

    #region Properties

    internal int GetLimit() { return this.cazz; }

    #endregion

    #region Methods

    protected override string __nf4fd65d6b83924773cadd9f3()
    {
        return StringTable5.Lookup(-844786627);
    }

    public bool ContainsEntry(int ch)
    {
        return this.cazy.ContainsKey(ch);
    }

    public int GetEntry(int ch)
    {
        return base.FindMappedValue(ch);
    }

    public int GetCount()
    {
        return this.cazy.Keys.Count;
    }

    #endregion

    #region Private Methods

    private void RegisterHandlers()
    {
        this.SetPrimaryHandler(new PrimaryHandler(this.ReadCodeList));
        this.SetSecondaryHandler(new SecondaryHandler(this.ReadCodeRanges));
    }

    private void ReadCodeList(BigEndianReader2 p)
    {
        int count = p.bhfe();
        for (int i = 0; i < count; i++)
        {
            ushort code = p.bhfe();
            this.AddMapping(code, i);
        }
    }

    private void ReadCodeRanges(BigEndianReader2 p)
    {
        int rangeCount = p.bhfe();
        for (int range = 0; range < rangeCount; range++)
        {
            int startCode = p.bhfe();
            int endCode = p.bhfe();
            int firstIndex = p.bhfe();
            // The end code is inclusive, so start 65, end 67 and first index 10 give 65→10, 66→11
            // and 67→12. An end below the start adds nothing.
            for (int ch = startCode; ch < endCode + 1; ch++)
            {
                this.AddMapping(ch, firstIndex + ch - startCode);
            }
        }
    }

    #endregion
}
