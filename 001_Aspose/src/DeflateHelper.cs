/*
 * Static entry points over one shared codec, a SymbolTable used through IStreamCodec. The
 * byte-array methods collect output in a MemoryStream and rethrow IOException as Exception, with a
 * message prefix and the caught exception as inner. The To variants write into the caller's
 * stream, return the codec's integer result and let its exceptions pass unchanged.
 */
using System;
using System.IO;

internal sealed class DeflateHelper
{
    public DeflateHelper()
    {
    }

    private static readonly IStreamCodec codec = new SymbolTable();

    public static byte[] Compress(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            // A null byte array throws NullReferenceException at data.Length before the codec
            // runs.
            codec.Encode(data, 0, data.Length, memoryStream);
        }
        catch (IOException ex)
        {
            throw new Exception(StringTable.xjd(-301657148) + ex.Message, ex);
        }
        return memoryStream.ToArray();
    }

    public static int CompressTo(byte[] data, Stream os)
    {
        return codec.Encode(data, 0, data.Length, os);
    }

    public static byte[] Decompress(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            codec.Decode(data, 0, data.Length, memoryStream);
        }
        catch (IOException ex)
        {
            throw new Exception(StringTable.xjd(-301657334) + ex.Message, ex);
        }
        return memoryStream.ToArray();
    }

    public static int DecompressTo(byte[] data, Stream os)
    {
        return codec.Decode(data, 0, data.Length, os);
    }

    public static byte[] CompressText(string data)
    {
        MemoryStream memoryStream = new MemoryStream();
        try
        {
            codec.EncodeText(data, memoryStream);
        }
        catch (IOException ex)
        {
            throw new Exception(StringTable.xjd(-301657334) + ex.Message, ex);
        }
        return memoryStream.ToArray();
    }

    public static int CompressTextTo(string data, Stream os)
    {
        return codec.EncodeText(data, os);
    }
}
