/*
 * Reads a length-prefixed payload that the base class Transform decodes, either from a stream or
 * from a whole byte array. The first four decoded bytes hold the payload length, the payload
 * follows them, and any padding up to PaddedSize is dropped.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;
internal sealed class XorPayloadReader : cnu
{
    public XorPayloadReader(byte[] key, long seed) : base(key, seed)
    {
    }
    public byte[] ReadPayload(StreamBase stream, IBinaryBlock block)
    {
        byte[] header = new byte[4];
        ReadFully(stream, header, 0, new System.Nullable<int>(header.Length));
        // Only the header is decoded first, to learn the length. The padded block, with the raw
        // header copied back to its front, is then decoded again as one piece.
        int length = cnu.ReadInt(this.Transform(header, false), 0);
        if (length < 0)
        {
            throw new System.IO.InvalidDataException();
        }
        int paddedLength = cnu.PaddedSize(length);
        // Padding must leave room for the 4-byte header plus the payload; for example, a length of
        // 10 needs a padded size of at least 14. The long cast keeps the subtraction from
        // overflowing.
        if ((long)paddedLength - 4 < length)
        {
            throw new System.IO.InvalidDataException();
        }
        byte[] buffer, payload;
        int remaining = paddedLength - 4;
        buffer = new byte[paddedLength];
        ReadFully(stream, buffer, 4, new System.Nullable<int>(remaining));
        System.Buffer.BlockCopy(header, 0, buffer, 0, 4);
        byte[] decoded = this.Transform(buffer, false);
        payload = new byte[length];
        System.Buffer.BlockCopy(decoded, 4, payload, 0, length);
        return payload;
    }
    public byte[] ReadPayload(byte[] data)
    {
        byte[] decoded = this.Transform(data, false);
        int length = cnu.ReadInt(decoded, 0);
        // Here the whole array is decoded at once, and the length must fit after the header; for
        // example, a 16-byte array allows at most 12.
        if (length < 0 || length > decoded.Length - 4)
        {
            throw new System.IO.InvalidDataException();
        }
        byte[] payload = new byte[length];
        System.Buffer.BlockCopy(decoded, 4, payload, 0, length);
        return payload;
    }
    private static void ReadFully(StreamBase stream, byte[] buffer, int offset, System.Nullable<int> count)
    {
        System.Nullable<int> requested = count;
        int remaining = requested.HasValue ? requested.GetValueOrDefault() : buffer.Length - offset;
        int read;
        // The loop stops when Read2 returns 0 or less. A stream that ends early leaves the rest of
        // the buffer zero-filled and raises no error.
        while ((read = stream.Read2(buffer, offset, remaining)) > 0)
        {
            offset += read;
            remaining -= read;
        }
    }
}
