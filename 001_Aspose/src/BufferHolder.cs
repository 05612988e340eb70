/*
 * Keeps bytes in a writable MemoryStream and returns them either as an exactly sized array or as a
 * stream rewound to position zero.
 */
using System.IO;

internal sealed class BufferHolder : BufferBase
{
    private MemoryStream stream;

    public byte[] GetBytes()
    {
        if (stream == null)
        {
            return null;
        }
        // GetBuffer can be longer than Length, so the bytes are copied into an array of exactly
        // Length bytes.
        if (stream.Length != stream.GetBuffer().Length)
        {
            byte[] buf = stream.ToArray();
            stream = new MemoryStream(buf, 0, buf.Length, true, true);
        }
        return stream.GetBuffer();
    }

    public void SetBytes(byte[] h)
    {
        stream = new MemoryStream(h, 0, h.Length, true, true);
    }

    public Stream GetStream()
    {
        stream.Position = 0;
        return stream;
    }
}
