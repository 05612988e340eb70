/// <summary>
/// Encodes every Write call as its own chunk: a new bit writer gets fixed header values, then the
/// bytes with the encoder, scale and block size stored at construction, and sends output to the
/// inner stream.
/// </summary>
internal sealed class ChunkedStreamWriter : WriteOnlyStreamWrapper
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ChunkEncoder encoder;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly float scale;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly int blockSize;
    internal ChunkedStreamWriter(System.IO.Stream stream, ChunkEncoder encoder, float scale, int blockSize)
        : base(stream)
    {
        this.encoder = encoder;
        this.scale = scale;
        this.blockSize = blockSize;
    }

    /// <summary>
    /// Each call creates a new BitWriter and encodes the count bytes of the buffer that start
    /// at offset.
    /// </summary>
    public override void Write(byte[] buffer, int offset, int count)
    {
        BitWriter bitWriter = new BitWriter();
        bitWriter.nys(BitKind.Chunked);
        bitWriter.nys(false);
        bitWriter.nyt(false);
        byte[] data = buffer;
        // The caller's array is passed as is only when the range covers all of it; otherwise, for
        // example offset 4 and count 10 on a 64-byte buffer, those 10 bytes are copied out first.
        if (offset != 0 || count != buffer.Length)
        {
            data = new byte[count];
            System.Array.Copy(buffer, offset, data, 0, count);
        }
        bitWriter.nys(data, encoder, scale, blockSize, innerStream);
    }
}
