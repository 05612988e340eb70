/*
 * Exposes a byte array as a stream source. Every OpenStream call returns a new MemoryStream over
 * the same array, and Clone shares that array rather than copying it.
 */
using System.IO;

internal sealed class ByteArrayStream2 : StreamSource2 {
    private byte[] bytes;

    public ByteArrayStream2(byte[] bytes) {
        this.bytes = bytes;
    }

    public sealed override Stream OpenStream() {
        return new MemoryStream(bytes);
    }

    public sealed override long GetLength() {
        return bytes.Length;
    }

    internal byte[] GetBytes() {
        return bytes;
    }

    public sealed override object Clone() {
        return new ByteArrayStream2(bytes);
    }
}
