/*
 * Reads a payload stored as a 4-byte length prefix followed by data, where both pass through the
 * inherited bpiw decoding. ReadPrefixed decodes the header alone to learn the length, lets bpix
 * turn that length into a full block size, reads the rest of the block, decodes the block whole,
 * and copies out the payload after the prefix. Unpack does the same for a block already in memory.
 * Input that does not fit raises InvalidDataException or EndOfStreamException.
 */
using System;
using System.IO;
internal sealed class LengthPrefixedReader : ByteReaderBase
{
    public LengthPrefixedReader(byte[] data, long offset) : base(data, offset) { }
    public byte[] ReadPrefixed(ByteStreamBase input, ReadOptions options)
    {
        byte[] header = new byte[4];
        LengthPrefixedReader.ReadFully(input, header, 0, new int?(header.Length));
        // The header is decoded on its own here only to learn the length; the raw header bytes are
        // reused below.
        int length = ByteReaderBase.bpiw(this.bpiw(header, false), 0);
        // Keeps the length well below int.MaxValue before bpix derives a block size from it.
        if (length < 0 || length > int.MaxValue - 64)
        {
            throw new InvalidDataException();
        }
        int blockSize = ByteReaderBase.bpix(length);
        // The block must hold the 4-byte prefix plus all length payload bytes.
        if (blockSize < 4 || blockSize - 4 < length)
        {
            throw new InvalidDataException();
        }
        int remaining = blockSize - 4;
        byte[] block = new byte[blockSize];
        LengthPrefixedReader.ReadFully(input, block, 4, new int?(remaining));
        // The raw header is put back in front so the whole block is decoded together.
        System.Buffer.BlockCopy(header, 0, block, 0, 4);
        byte[] decoded = this.bpiw(block, false);
        LengthPrefixedReader.CheckLength(decoded, length);
        byte[] result = new byte[length];
        System.Buffer.BlockCopy(decoded, 4, result, 0, length);
        return result;
    }
    public byte[] Unpack(byte[] data)
    {
        byte[] decoded = this.bpiw(data, false);
        int length = ByteReaderBase.bpiw(decoded, 0);
        LengthPrefixedReader.CheckLength(decoded, length);
        byte[] result = new byte[length];
        System.Buffer.BlockCopy(decoded, 4, result, 0, length);
        return result;
    }
    private static void CheckLength(byte[] decoded, int length)
    {
        // The payload starts at byte 4, so length may not exceed decoded.Length - 4; for example,
        // a 10-byte decoded block allows at most 6.
        if (decoded == null || length < 0 || decoded.Length < 4 || length > decoded.Length - 4)
        {
            throw new InvalidDataException();
        }
    }
    /// <summary>
    /// Throws if the stream ends before the requested number of bytes has been read.
    /// The length checks afterwards still guard the copy.
    /// </summary>
    private static void ReadFully(ByteStreamBase input, byte[] buffer, int offset, int? count)
    {
        int? requested = count;
        int res;
        // A null count means: fill the buffer from offset to its end.
        if (requested != null)
        {
            res = requested.GetValueOrDefault();
        }
        else
        {
            res = buffer.Length - offset;
        }
        int remaining = res;
        int read;
        // Reading stops as soon as ReadBytes returns 0 or less.
        while ((read = input.ReadBytes(buffer, offset, remaining)) > 0)
        {
            offset += read;
            remaining -= read;
        }
        if (remaining > 0)
        {
            throw new EndOfStreamException();
        }
    }
}
