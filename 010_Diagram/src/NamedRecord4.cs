/// <summary>
/// Labeled record with a fixed string-table label and the code 16622, built either from package
/// data with an alignment or empty.
/// </summary>
internal sealed class NamedRecord4 : LabeledRecord
{
    /// <summary>
    /// constructor
    /// </summary>
    public NamedRecord4(byte[] packageData, int align)
        : base(packageData, align, StringTable.GetString2(-231465870), 16622)
    {
    }

    /// <summary>
    /// constructor
    /// </summary>
    public NamedRecord4()
        : base(StringTable.GetString2(-231465870), 16622)
    {
    }
}
