/*
 * Wraps byte-array coding in static calls. InflateBytes runs the input through a new LzhDecoder's
 * Decode, and DeflateBytes and DeflateWithWindow run it through a new Encoder's lrd;
 * DeflateWithWindow first builds that Encoder with a caller-chosen buffer size. Each call gets a
 * fresh coder, so no state carries over between calls.
 */
using System;

internal sealed class CompressionHelpers
{
    public static byte[] InflateBytes(byte[] bytesData)
    {
        if (bytesData == null)
        {
            throw new ArgumentNullException(StringDecoder.GetString(1905220857));
        }

        var compress = new LzhDecoder();
        return compress.Decode(bytesData);
    }

    public static byte[] DeflateBytes(byte[] bytesData)
    {
        if (bytesData == null)
        {
            throw new ArgumentNullException(StringDecoder.GetString(1905220868));
        }

        var decompress = new Encoder();
        return decompress.lrd(bytesData);
    }

    public static byte[] DeflateWithWindow(byte[] bytesData, int bufferSize)
    {
        if (bytesData == null)
        {
            throw new ArgumentNullException(StringDecoder.GetString(1905220883));
        }

        // Zero and negative sizes are rejected before any Encoder is built.
        if (bufferSize < 1)
        {
            throw new ArgumentException(StringDecoder.GetString(1905220894), StringDecoder.GetString(1905220933));
        }

        var decompress = new Encoder(bufferSize);
        return decompress.lrd(bytesData);
    }
}
