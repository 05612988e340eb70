/*
 * Inflates a byte buffer by discarding its first two bytes and then reading the rest through a
 * deflate reader, one byte at a time, until the end of the stream.
 */
using System.Collections.Generic;
using System.IO;

internal static class DeflateHelper
{
    public static byte[] Inflate(byte[] data)
    {
        MemoryStream input = new MemoryStream(data);
        // These two bytes are skipped unread. With fewer than two bytes, ReadByte simply returns
        // -1.
        input.ReadByte();
        input.ReadByte();
        DeflateStreamAdapter deflate = new DeflateStreamAdapter(input, CompressionMode3.Decompress);
        // The input length is only a starting capacity, and the list grows as decoding adds bytes.
        List<byte> output = new List<byte>(data.Length);
        while (true)
        {
            int value = deflate.ReadByte();
            if (value == -1)
            {
                break;
            }
            output.Add((byte)value);
        }
        return output.ToArray();
    }
}
