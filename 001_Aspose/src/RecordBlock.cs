/// <summary>
/// Writes one tagged record: kind and field, the payload length, then the payload with its final
/// byte replaced by lastByte. Length() reports the encoded size from field and payload length
/// through ArrayConverter.MeasureTagged.
/// </summary>
internal sealed class RecordBlock : IAppendable
{
    private readonly int kind;

    private readonly int field;

    private readonly byte[] payload;

    private readonly byte lastByte;

    internal RecordBlock(int kind, int field, byte[] payload, byte lastByte)
    {
        this.kind = kind;
        this.field = field;
        this.payload = payload;
        this.lastByte = lastByte;
    }

    void IAppendable.Append(ArrayConverter writer)
    {
        writer.WriteTagged(kind, field);
        writer.WriteTag(payload.Length);
        writer.Write(payload, 0, payload.Length - 1);
        writer.WriteByte(lastByte);
    }

    int IAppendable.Length()
    {
        return ArrayConverter.MeasureTagged(field, payload.Length);
    }
}
