/*
 * Deflate stream that can sit in a chain of IResettable2 streams.
 */
using System.IO.Compression;

internal sealed class ChainedDeflateStream : System.IO.Compression.DeflateStream, IResettable2 {
    public ChainedDeflateStream(System.IO.Stream stream, CompressionMode mode) : base(stream, mode) {
    }

    public void Flush() {
        // Passes the flush on only when the base stream implements IResettable2; otherwise nothing
        // happens.
        if (BaseStream is IResettable2) {
            ((IResettable2)BaseStream).Flush();
        }
    }
}
