/*
 * A LabeledRecord with a fixed table label and code 16628, read from bytes at an offset or built
 * empty; its flags are always 123.
 */
namespace Aspose.Diagram;

internal sealed class BraceRecord : LabeledRecord
{
    public BraceRecord(byte[] data, int offset)
        : base(data, offset, StringTable.GetString2(-231465549), 16628)
    {
    }

    public BraceRecord()
        : base(StringTable.GetString2(-231465549), 16628)
    {
    }

    protected override byte GetRecordFlags()
    {
        return 123;
    }
}
