/*
 * Reads a stream bit by bit, most significant bit first, keeping the byte being consumed and the
 * index of its next unread bit. Each read method loads a new byte once that index drops below
 * zero, so the methods can be mixed and share one position. SetPosition skips bits by seeking
 * whole bytes, Flush rewinds to the start, and Dispose releases the stream.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class BitStreamReader : IStreamWriter2, IDisposable
{
    private Stream stream;
    private byte currentByte;
    /// <summary>
    /// Index of the next bit to return from currentByte, 7 down to 0; -1 means no byte is loaded,
    /// so the next read fetches one.
    /// </summary>
    private int bitIndex = -1;

    public BitStreamReader(Stream stream)
    {
        this.stream = stream;
    }

    public void ReadBit(byte[] outBuf)
    {
        if (this.bitIndex < 0)
        {
            // At end of stream ReadByte's -1 casts to 0xFF, so reads past the end yield one bits.
            this.currentByte = (byte) this.stream.ReadByte();
            this.bitIndex = 7;
        }
        // For currentByte 0xB4 (10110100), indexes 7, 6, 5 give 1, 0, 1.
        outBuf[0] = (byte) ((this.currentByte >> this.bitIndex) & 1);
        this.bitIndex--;
    }

    public void ReadBits(byte[] outBuf, int count)
    {
        // Writes one bit per element, so outBuf needs at least count bytes; a count of zero reads
        // nothing.
        for (int i = 0; i < count; i++)
        {
            if (this.bitIndex < 0)
            {
                this.currentByte = (byte) this.stream.ReadByte();
                this.bitIndex = 7;
            }
            outBuf[i] = (byte) ((this.currentByte >> this.bitIndex) & 1);
            this.bitIndex--;
        }
    }

    public void ReadInto(byte[] outBuf, out int shift)
    {
        if (this.bitIndex < 0)
        {
            this.currentByte = (byte) this.stream.ReadByte();
            this.bitIndex = 7;
        }
        // shift is the index of the highest unread bit, so the caller keeps the low shift+1 bits
        // of outBuf[0]: after three reads it is 4.
        shift = this.bitIndex;
        outBuf[0] = this.currentByte;
        // Marks the whole byte consumed, so the next read loads a fresh one.
        this.bitIndex = -1;
    }

    [SpecialName]
    public bool CanSeek() => 
        this.stream.CanSeek;

    public void Flush()
    {
        // Needs a seekable stream; resetting bitIndex drops the loaded byte.
        this.stream.Seek((long) 0L, SeekOrigin.Begin);
        this.bitIndex = -1;
    }

    public void SetPosition(int numberOfBits)
    {
        if (numberOfBits <= (this.bitIndex + 1))
        {
            this.bitIndex -= numberOfBits;
        }
        else
        {
            // With bitIndex 2 and 13 bits to skip, 3 come from this byte, 10 remain: seek 1 byte,
            // load the next and set bitIndex to 5, past two bits.
            numberOfBits -= this.bitIndex + 1;
            int offset = numberOfBits / 8;
            this.stream.Seek((long) offset, SeekOrigin.Current);
            int num2 = numberOfBits % 8;
            if (num2 > 0)
            {
                this.currentByte = (byte) this.stream.ReadByte();
                this.bitIndex = 7 - num2;
            }
            else
            {
                this.bitIndex = -1;
            }
        }
    }

    [SpecialName]
    public bool CanRead()
    {
        if ((this.stream != null) && this.stream.CanRead)
        {
            return true;
        }
        return false;
    }

    public void Dispose()
    {
        this.stream.Dispose();
        // Nulling the stream makes CanRead report false afterwards.
        this.stream = null;
    }
}
