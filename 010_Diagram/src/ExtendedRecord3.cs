/// <summary>
/// A coded record, parsed from bytes or built from an integer against a lookup, whose code is
/// always 5.
/// </summary>
internal sealed class ExtendedRecord3 : CodedRecord
{
    public ExtendedRecord3(byte[] data, int offset, ShapeSheetLookup lookup) : base(data, offset, lookup)
    {
    }

    public ExtendedRecord3(int value, ShapeSheetLookup lookup) : base(value, lookup)
    {
    }

    protected override int GetCode2()
    {
        return 5;
    }
}
