/*
 * Exposes a caller's byte array, stored by reference, as a payload and a stream source;
 * readability, position and each new MemoryStream all come from that array.
 */
using System.IO;

internal sealed class ByteDataSource : IBinaryPayload2, IStreamSource2
{
    private readonly byte[] payload;
    // Methods
    public ByteDataSource(byte[] fontProgram)
    {
        this.payload = fontProgram;
    }
    
    public bool CanRead() => (this.GetPayloadBytes() != null);

    public byte[] GetPayloadBytes() => this.payload;

    public DataHeader GetInfo()
    {
        return default(DataHeader);
    }

    public Stream OpenStream() => new MemoryStream(this.GetPayloadBytes());

    public int GetPosition()
    {
        // A null array yields 0 instead of throwing.
        return (this.CanRead() ? this.GetPayloadBytes().Length : 0);
    }    
}
