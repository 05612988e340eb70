/*
 * Reads and writes one binary record: an Int32 id, then one UInt32 packing kind in bits 0–3,
 * flagged in bit 4, payload-present in bit 5 and reserved from bit 6 upward. A FontTable2 payload
 * follows only when the present bit is set. For example, bits 0x35 decode as kind 5, flagged true,
 * payload present and reserved 0.
 */
using System.IO;

internal sealed class PaletteEntry : RecordBase
{
    private int recordId;
    private byte kind;
    private bool flagged;
    private bool payloadPresent;
    private byte reserved;
    private FontTable2 payload;

    public bool IsPayloadPresent()
    {
        return payloadPresent;
    }

    public void SetPayloadPresent(bool value)
    {
        payloadPresent = value;
    }

    public int GetRecordId()
    {
        return recordId;
    }

    public byte GetKind()
    {
        return kind;
    }

    public FontTable2 GetPayload()
    {
        return payload;
    }

    public void SetPayload(FontTable2 value)
    {
        payload = value;
    }

    protected override void ReadFields(BinaryReader reader)
    {
        recordId = reader.ReadInt32();
        uint bits = reader.ReadUInt32();
        kind = (byte)(bits & 15u);
        flagged = (bits & 16u) == 16u;
        payloadPresent = (bits & 32u) == 32u;
        // The cast to byte keeps only bits 6–13 of the packed word; higher bits are lost on read.
        reserved = (byte)(bits >> 6);
        if (payloadPresent)
        {
            payload = new FontTable2();
            payload.Load(reader);
        }
    }

    protected override void WriteFields(BinaryWriter writer)
    {
        writer.Write(recordId);
        // Fields are written in the same order and bit positions that ReadFields reads them.
        writer.Write((uint)(kind | (flagged ? 16 : 0) | (payloadPresent ? 32 : 0)) | (uint)reserved << 6);
        if (payloadPresent)
            payload.Save(writer);
    }
}
