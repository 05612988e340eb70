/*
 * Reads a stream as a sequence of bits, most significant bit of each byte first, through
 * IEnumerator<bool>. GetEnumerator returns the reader itself, so every enumeration shares one
 * position, and disposing the enumerator disposes the stream. Only Reset and MoveNext load bytes,
 * and Reset loads the first one; before that, currentByte is 0.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal sealed class BitReader6 : IEnumerable<bool>, IEnumerator<bool>
{
    private Stream stream;
    private byte currentByte;
    private long bytesRead;
    private long length;
    private bool currentBit;
    private int bitIndex = 0;

    public BitReader6(Stream stream)
    {
        this.stream = stream;
        length = stream.Length;
    }

    private bool HasMoreBits()
    {
        if (bytesRead < length)
        {
            return true;
        }
        return bitIndex < 8;
    }

    public bool MoveNext()
    {
        if (!HasMoreBits())
        {
            return false;
        }

        // bitIndex 0 selects bit 7. For byte 160 (binary 10100000), the first three calls yield
        // true, false, true.
        currentBit = ((currentByte >> (7 - bitIndex)) & 1) == 1;
        bitIndex++;
        if (bitIndex == 8)
        {
            bitIndex = 0;
            ReadNextByte();
        }
        return true;
    }

    public bool Current
    {
        get { return currentBit; }
    }

    object IEnumerator.Current
    {
        get { return Current; }
    }

    public void Reset()
    {
        stream.Position = 0L;
        ReadNextByte();
        currentBit = false;
        bitIndex = 0;
    }

    public void Dispose()
    {
        stream.Dispose();
    }

    public IEnumerator<bool> GetEnumerator()
    {
        return this;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    private void ReadNextByte()
    {
        currentByte = (byte)stream.ReadByte();
        bytesRead++;
    }
}
