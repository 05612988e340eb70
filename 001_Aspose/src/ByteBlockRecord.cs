/// <summary>
/// Writes a record as a header of type and version, then a 32-bit payload length, then the payload
/// bytes. Length reports the size through ArrayConverter.GetEncodedSize, using the version and
/// payload length.
/// </summary>
internal sealed class ByteBlockRecord : IAppendable
{
    private readonly int recordType;
    private readonly int recordVersion;
    private readonly byte[] payload;

    internal ByteBlockRecord(int recordType, int recordVersion, byte[] payload)
    {
        this.recordType = recordType;
        this.recordVersion = recordVersion;
        this.payload = payload;
    }

    void IAppendable.Append(ArrayConverter writer)
    {
        writer.WriteHeader(recordType, recordVersion);
        writer.WriteInt32(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    int IAppendable.Length()
    {
        return ArrayConverter.GetEncodedSize(recordVersion, payload.Length);
    }
}
