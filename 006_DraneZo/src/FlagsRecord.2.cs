/*
 * Reads a record laid out as a header followed by a two-byte bit field and unpacks that field into
 * sixteen booleans. The header has to be read first because the bits come after it in the stream.
 * flag0 through flag15 take BitFlags.IsSet for positions 0 through 15 of the same value.
 */
using System.IO;

internal sealed class FlagsRecord : RecordBase
{
    public FlagsRecord() {}

    protected override void ReadFields(BinaryReader reader)
    {
        this.header.Read(reader);
        // ReadUInt16 consumes exactly two bytes, and the result is widened to uint before testing.
        // Each of the sixteen calls below inspects this one value, so no further bytes are read
        // after it.
        uint num = reader.ReadUInt16();
        this.flag0 = BitFlags.IsSet(num, 0);
        this.flag1 = BitFlags.IsSet(num, 1);
        this.flag2 = BitFlags.IsSet(num, 2);
        this.flag3 = BitFlags.IsSet(num, 3);
        this.flag4 = BitFlags.IsSet(num, 4);
        this.flag5 = BitFlags.IsSet(num, 5);
        this.flag6 = BitFlags.IsSet(num, 6);
        this.flag7 = BitFlags.IsSet(num, 7);
        this.flag8 = BitFlags.IsSet(num, 8);
        this.flag9 = BitFlags.IsSet(num, 9);
        this.flag10 = BitFlags.IsSet(num, 10);
        this.flag11 = BitFlags.IsSet(num, 11);
        this.flag12 = BitFlags.IsSet(num, 12);
        this.flag13 = BitFlags.IsSet(num, 13);
        this.flag14 = BitFlags.IsSet(num, 14);
        this.flag15 = BitFlags.IsSet(num, 15);
    }

    private bool flag0;
    private bool flag1;
    private bool flag2;
    private bool flag3;
    private bool flag4;
    private bool flag5;
    private bool flag6;
    private bool flag7;
    private bool flag8;
    private bool flag9;
    private bool flag10;
    private bool flag11;
    private bool flag12;
    private bool flag13;
    private bool flag14;
    private bool flag15;
    private RecordHeader header = new RecordHeader();
}
