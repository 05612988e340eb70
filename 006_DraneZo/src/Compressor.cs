/// <summary>
/// Compresses a byte array in memory by writing it through a CompressingStream into a MemoryStream
/// and reading the bytes only after Finish. WrapStream instead layers compression over a stream the
/// caller supplies.
/// </summary>
internal sealed class Compressor
{
    public byte[] Compress(byte[] value, object[] options)
    {
        byte[] output;
        var ms = new System.IO.MemoryStream();
        try
        {
            var stream = new CompressingStream(ms);
            stream.Write(value, 0, value.Length);
            stream.Finish();
            output = ms.ToArray();
        }
        finally
        {
            ms.Dispose();
        }
        return output;
    }

    public static System.IO.Stream WrapStream(System.IO.Stream stream)
    {
        System.IO.Stream outStream = new CompressingStream(stream);
        return outStream;
    }
}
