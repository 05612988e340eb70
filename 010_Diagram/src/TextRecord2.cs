/// <summary>
/// A LabeledRecord fixed to "Text" and 16574 that overrides its record flags to 123.
/// </summary>
internal sealed class TextRecord2 : LabeledRecord
{
    public TextRecord2(byte[] data, int offset)
        : base(data, offset, "Text", 16574)
    {
    }

    public TextRecord2()
        : base("Text", 16574)
    {
    }

    protected override byte GetRecordFlags()
    {
        return 123;
    }
}
