/// <summary>
/// A LabeledRecord subtype whose two constructors pass one table string and the fixed number 16534
/// to the base.
/// </summary>
internal sealed class BinaryResourceRecord : LabeledRecord
{
    public BinaryResourceRecord(byte[] data, int offset): base(data, offset, StringTable.GetString2(-231434180), 16534)
    {
    }

    public BinaryResourceRecord(): base(StringTable.GetString2(-231434180), 16534)
    {
    }
}
