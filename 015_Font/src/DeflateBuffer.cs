/// <summary>
/// Pairs an input array of the requested size with a larger output array and a ZlibStream set up
/// for deflate that reads and writes those two arrays, alongside position, level, block-count and
/// checksum fields. The output gets 10 extra bytes for each of (size / 32768 + 1) blocks, so a size
/// of 65536 gives 3 blocks and an output of 65566 bytes.
/// </summary>
internal sealed class DeflateBuffer
{
    #region Fields

    public byte[] Input;
    public byte[] Output;
    public int InputPosition;
    public int CompressionLevel;
    public int OutputPosition;
    public int BlockCount;
    public int Checksum;
    public ZlibStream Engine;

    #endregion

    #region Constructors and Destructors

    public DeflateBuffer(
        int size,
        ByteSource source,
        CompressionOptions options,
        int compressionLevel)
    {
        this.Input = new byte[size];
        int val = size + (size / 32768 + 1) * 5 * 2;
        this.Output = new byte[val];
        this.Engine = new ZlibStream();
        this.Engine.InitializeDeflate(source, false);
        this.Engine.OutputBuffer = Output;
        this.Engine.InputBuffer = Input;

        this.CompressionLevel = compressionLevel;
    }

    #endregion
}
