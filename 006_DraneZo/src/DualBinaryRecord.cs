/*
 * Serializes a pair of FontRecord2 values followed by a 16-bit flags field, reading and writing
 * them in the same order so the layout round-trips. Two predicates test both records for specific
 * fill patterns.
 */
using System.IO;

internal sealed class DualBinaryRecord : RecordBase
{
    private RecordFlags flags;
    private FontRecord2 firstRecord = new FontRecord2();
    private FontRecord2 secondRecord = new FontRecord2();

    public DualBinaryRecord()
    {
    }

    internal FontRecord2 GetFirstRecord()
    {
        return firstRecord;
    }

    internal void SetFirstRecord(FontRecord2 value)
    {
        firstRecord = value;
    }

    internal FontRecord2 GetSecondRecord()
    {
        return secondRecord;
    }

    internal void SetSecondRecord(FontRecord2 value)
    {
        secondRecord = value;
    }

    internal RecordFlags GetFlags()
    {
        return flags;
    }

    internal void SetFlags(RecordFlags value)
    {
        flags = value;
    }

    /// <summary>
    /// True only when both records hold 0, 0, 0 in their first three values and 255 in the fourth,
    /// and no flags are set. One differing value in either record makes it false.
    /// </summary>
    internal bool IsDefault()
    {
        return GetFirstRecord().GetFirstValue() == 0
            && GetFirstRecord().GetSecondValue() == 0
            && GetFirstRecord().GetThirdValue() == 0
            && GetFirstRecord().GetFourthValue() == 255
            && GetSecondRecord().GetFirstValue() == 0
            && GetSecondRecord().GetSecondValue() == 0
            && GetSecondRecord().GetThirdValue() == 0
            && GetSecondRecord().GetFourthValue() == 255
            && GetFlags() == RecordFlags.None;
    }

    /// <summary>
    /// Same check with 255 in all eight values; the flags must still be None.
    /// </summary>
    internal bool IsAllOnes()
    {
        return GetFirstRecord().GetFirstValue() == 255
            && GetFirstRecord().GetSecondValue() == 255
            && GetFirstRecord().GetThirdValue() == 255
            && GetFirstRecord().GetFourthValue() == 255
            && GetSecondRecord().GetFirstValue() == 255
            && GetSecondRecord().GetSecondValue() == 255
            && GetSecondRecord().GetThirdValue() == 255
            && GetSecondRecord().GetFourthValue() == 255
            && GetFlags() == RecordFlags.None;
    }

    /// <summary>
    /// This order must match WriteFields: first record, second record, then the flags. The flags go
    /// through an unsigned 16-bit value on both sides.
    /// </summary>
    protected override void ReadFields(BinaryReader reader)
    {
        GetFirstRecord().Read(reader);
        GetSecondRecord().Read(reader);
        SetFlags((RecordFlags)reader.ReadUInt16());
    }

    protected override void WriteFields(BinaryWriter writer)
    {
        GetFirstRecord().Write(writer);
        GetSecondRecord().Write(writer);
        writer.Write((ushort)GetFlags());
    }
}
