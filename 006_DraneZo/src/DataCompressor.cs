/*
 * Compresses a byte array in memory through CompressionStream, or wraps a caller's stream so that
 * data written to it is compressed.
 */
using System.IO;

internal sealed class DataCompressor
{
    public byte[] CompressData(byte[] data, object[] options)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            CompressionStream cs = new CompressionStream(ms);
            cs.Write(data, 0, data.Length);
            cs.TLENgGm90FuL0GLz();
            return ms.ToArray();
        }
    }

    public static Stream CreateCompressedStream(Stream stream)
    {
        return new CompressionStream(stream);
    }
}
