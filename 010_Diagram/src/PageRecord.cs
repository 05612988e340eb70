/// <summary>
/// A LabeledRecord fixed to "TextFldInterp" and 16394, parsed from bytes or created empty.
/// </summary>
internal sealed class PageRecord : LabeledRecord
{
    public PageRecord(byte[] data, int offset)
        : base(data, offset, "TextFldInterp", 16394)
    {
    }

    public PageRecord()
        : base("TextFldInterp", 16394)
    {
    }
}
