/*
 * Record whose content is a 16-bit id followed by a payload; ReadContent and WriteContent use the
 * same order, so one reads what the other writes.
 */
using System.IO;

internal sealed class BinaryRecord : BinaryRecord10
{
    private ushort recordId;
    /// <summary>
    /// Starts as a fresh serializer, so ReadContent can fill it without a call to SetPayload;
    /// SetPayload replaces the object.
    /// </summary>
    private PackedFlagsSerializer payload = new PackedFlagsSerializer();

    public BinaryRecord()
    {
    }

    internal ushort GetRecordId()
    {
        return recordId;
    }

    internal void SetRecordId(ushort value)
    {
        recordId = value;
    }

    internal PackedFlagsSerializer GetPayload()
    {
        return payload;
    }

    internal void SetPayload(PackedFlagsSerializer value)
    {
        payload = value;
    }

    protected override void ReadContent(BinaryReader reader)
    {
        recordId = reader.ReadUInt16();
        payload.ReadFrom(reader);
    }

    protected override void WriteContent(BinaryWriter writer)
    {
        writer.Write(recordId);
        payload.__nc8fb41e595cffe61f801d7f9(writer);
    }
}
