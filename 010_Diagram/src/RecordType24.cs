/// <summary>
/// CodedRecord subtype whose only behaviour is reporting code 24; both constructors pass straight
/// to the base.
/// </summary>
internal sealed class RecordType24 : CodedRecord
{
    public RecordType24(byte[] data, int offset, ShapeSheetLookup lookup) : base(data, offset, lookup)
    {
    }

    public RecordType24(int offset, ShapeSheetLookup lookup) : base(offset, lookup)
    {
    }

    protected override int GetCode2()
    {
        return 24;
    }
}
