/*
 * Stores a long version and a Timestamp2 payload and converts them to and from binary: a byte 2,
 * the version through LongCodec, then the payload's own encoding. Reading rejects any other first
 * byte.
 */
using System;
using System.IO;

internal sealed class VersionedRecord : BinarySerializable
{
    private long version;

    private Timestamp2 payload;

    public VersionedRecord()
    {
        payload = new Timestamp2();
    }

    internal long GetVersion()
    {
        return version;
    }

    internal void SetVersion(long value)
    {
        version = value;
    }

    internal Timestamp2 GetPayload()
    {
        return payload;
    }

    internal void SetPayload(Timestamp2 value)
    {
        payload = value;
    }

    protected override void Deserialize(BinaryReader reader)
    {
        if (2 != reader.ReadByte())
        {
            throw new Exception(StringTable2.GetString(735990865));
        }
        SetVersion(LongCodec.ReadLong(reader));
        // The payload is built from the version just read, so the version must be set first.
        SetPayload(new Timestamp2(GetVersion()));
        GetPayload().ReadFrom(reader);
    }

    protected override void Serialize(BinaryWriter writer)
    {
        if (GetPayload() == null)
        {
            throw new Exception(StringTable2.GetString(735990901));
        }
        // This order must match Deserialize, or stored records will be misread.
        writer.Write((byte)2);
        LongCodec.WriteLong(writer, GetVersion());
        GetPayload().WriteTo(writer);
    }
}
