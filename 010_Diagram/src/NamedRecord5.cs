/// <summary>
/// Labeled record with a fixed string-table name and code 16540, read from a buffer or built new.
/// </summary>
internal sealed class NamedRecord5 : LabeledRecord
{
    public NamedRecord5(byte[] buff, int pos) :
        base(buff, pos, StringTable.GetString2(-231447388), 16540)
    { }

    public NamedRecord5() :
        base(StringTable.GetString2(-231447388), 16540)
    { }
}
