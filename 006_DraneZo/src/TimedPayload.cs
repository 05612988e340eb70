/*
 * Binary record laid out as a marker byte of 2, a 32-bit timestamp and a SizedTable payload;
 * reading checks the marker, builds the payload from the timestamp and lets it read the rest.
 */
using System;
using System.IO;

internal sealed class TimedPayload : BinaryRecord10
{
    private long timestamp;
    private SizedTable payload;

    public TimedPayload()
    {
        payload = new SizedTable();
    }

    internal long GetTimestamp()
    {
        return timestamp;
    }

    internal void SetTimestamp(long value)
    {
        timestamp = value;
    }

    internal SizedTable GetPayload()
    {
        return payload;
    }

    internal void SetPayload(SizedTable value)
    {
        payload = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        var marker = reader.ReadByte();
        // Any other marker byte rejects the record before more is read.
        if (marker != 2)
        {
            throw new Exception(StringDecoder2.GetString(1579471125));
        }

        SetTimestamp(BinaryHelper.ReadUInt32(reader));
        SetPayload(new SizedTable(GetTimestamp()));
        GetPayload().ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        if (GetPayload() == null)
        {
            // A null payload fails before any byte is written, so no partial record reaches the
            // writer.
            throw new Exception(StringDecoder2.GetString(1579471153));
        }

        writer.Write((byte)2);
        BinaryHelper.WriteInt32(writer, GetTimestamp());
        GetPayload().WriteTo(writer);
    }
}
