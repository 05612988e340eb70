/*
 * Stores a byte array that must hold exactly two bytes, together with a codec and a count.
 * ToDisplayString formats both bytes through a format string taken from StringTable.
 */
using System;

/// <summary>
/// Holds a two-byte value together with its codec and count.
/// </summary>
internal sealed class BinaryPair
{
    private byte[] payload;
    private CodecInfo codec;
    private int count;

    public BinaryPair(byte[] data, CodecInfo codec, int count)
    {
        ArgumentGuard.ThrowIfNull(data, StringTable.GetTagName(-510280878));
        // A null array is rejected by ArgumentGuard first. Any length other than 2 throws, which
        // keeps the [0] and [1] reads in ToDisplayString in range.
        if (data.Length != 2)
        {
            throw new ArgumentException(StringTable.GetTagName(-510280926));
        }
        this.payload = data;
        this.codec = codec;
        this.count = count;
    }

    public byte[] GetPayload()
    {
        return this.payload;
    }

    public CodecInfo GetCodec()
    {
        return this.codec;
    }

    public int GetCount()
    {
        return this.count;
    }

    public string ToDisplayString()
    {
        // The format receives a tag name followed by the first and then the second byte.
        return string.Format(
            StringTable.GetTagName(-510280959),
            StringTable.GetTagName(-510282712),
            GetPayload()[0],
            GetPayload()[1]);
    }
}
