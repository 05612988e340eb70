/*
 * Splits a version-3 record into three copies: the bytes from 10 up to Header.EndOffset, the bytes
 * from EndOffset up to Header.TotalLength, and the rest. For example, EndOffset 30, TotalLength
 * 100 and 120 bytes of data give pieces of 20, 70 and 20 bytes.
 */
using System;

internal sealed class SectionSplitter
{
    public RecordHeader Header;

    public byte[] Prefix;

    public byte[] Payload;

    public byte[] Trailer;

    public SectionSplitter(byte[] data)
    {
        Header = new RecordHeader(data);
        if (Header.Version != 3)
        {
            throw new InvalidOperationException(StringDecoder.GetString(1905221074) + Header.Version);
        }
        // These checks keep every copy length non-negative and inside data. A failed check throws
        // before anything is copied.
        if (Header.EndOffset < 10 || Header.TotalLength <= Header.EndOffset || Header.TotalLength > data.Length)
        {
            throw new InvalidOperationException(StringDecoder.GetString(1905221134));
        }
        Prefix = new byte[Header.EndOffset - 10];
        Payload = new byte[Header.TotalLength - Header.EndOffset];
        Trailer = new byte[data.Length - Header.TotalLength];
        Buffer.BlockCopy(data, 10, Prefix, 0, Prefix.Length);
        Buffer.BlockCopy(data, Header.EndOffset, Payload, 0, Payload.Length);
        Buffer.BlockCopy(data, Header.TotalLength, Trailer, 0, Trailer.Length);
    }
}
