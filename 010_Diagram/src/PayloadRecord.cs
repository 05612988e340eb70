/// <summary>
/// Labeled record whose label comes from one string-table entry and whose code is 16631 in both
/// constructors; GetRecordFlags always returns 123.
/// </summary>
internal sealed class PayloadRecord
    : LabeledRecord
{
    public PayloadRecord(byte[] data, int offset)
    : base(data,offset,StringTable.GetString2(-231422118),16631)
    {
    }

    public PayloadRecord()
    : base(StringTable.GetString2(-231422118),16631)
    {
    }

    protected override byte GetRecordFlags()
    {
        return 123;
    }
}
