using Aspose.Diagram.Saving;

/// <summary>
/// Labeled record with code 0x40d9, built from bytes at an offset or left empty.
/// </summary>
internal sealed class StyleSheetRecord3 : LabeledRecord

{
    public StyleSheetRecord3(byte[] data, int offset)
        : base(data, offset, StringTable.GetString2(-231448532), 0x40d9)
    {
    }

    public StyleSheetRecord3()
        : base(StringTable.GetString2(-231448532), 0x40d9)
    {
    }
}
