/*
 * Inflates a byte array by skipping its first two bytes and reading the rest one byte at a time
 * through a decompressing stream wrapper.
 */
using System.Collections.Generic;
using System.IO;

internal static class DeflateHelper
{
    public static byte[] Decompress(byte[] value)
    {
        MemoryStream ms = new MemoryStream(value);
        // These two bytes are read and discarded as a header, so decompression begins at the third
        // byte.
        ms.ReadByte();
        ms.ReadByte();

        var deflate = new WrappedStream(ms, CompressionMode3.Decompress);
        var tmpResult = new List<byte>(value.Length);
        while (true)
        {
            var iByte = deflate.ReadByte();
            if (iByte == -1)
            {
                break;
            }

            tmpResult.Add((byte)iByte);
        }

        return tmpResult.ToArray();
    }
}
