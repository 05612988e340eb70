using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// A ring buffer of twice the capacity: each fill reads up to a block of capacity characters, so
/// one half can be filled while the other is still unread.
/// </summary>
[DebuggerStepThrough]
internal sealed class BufferedCharReader : ICharSource2
{
    private readonly TextReader reader;
    private readonly char[] buffer;
    private readonly int blockSize;
    private readonly int mask;
    private int start;
    private int writePosition;
    private int count;
    private bool endOfInput;

    public BufferedCharReader(TextReader input, int capacity)
    {
        if (capacity < 1)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579472964), StringDecoder2.GetString(1579472985));
        if (!IntExtensions.IsPowerOfTwo(capacity))
            throw new ArgumentException(StringDecoder2.GetString(1579473012), StringDecoder2.GetString(1579472943));
        if (input != null)
            reader = input;
        else
            throw new ArgumentNullException(StringDecoder2.GetString(1579472928));
        blockSize = capacity;
        buffer = new char[capacity *2];
        // The length is a power of two, so masking wraps indices; for capacity 4, mask 7 maps
        // start 6 plus index 3 to slot 1.
        mask = capacity*2 - 1;
    }

    public bool IsAtEnd()
    {
        if(endOfInput)
        {
            // The end is reached only when the input is exhausted and no buffered characters
            // remain.
            return count == 0;
        }
        return false;
    }

    private int GetOffset(int index)
    {
        return (start + index) & mask;
    }

    public char CharAt(int index)
    {
        // Reads at most one more block. An index that is still out of range after that returns
        // '\0'.
        if (index >= count)
            FillBuffer();
        if (index < count)
            return buffer[(start + index) & mask];
        return '\0';
    }

    public void EnsureAvailable(int relativeIndex)
    {
        if (relativeIndex >= count)
            FillBuffer();
    }

    private void FillBuffer()
    {
        if (endOfInput)
            return;
        // Reads at most one block, limited to the free space, unless the input ends first. A read
        // stops at the buffer end, and writePosition wraps there to 0.
        int toRead = Math.Min(blockSize, buffer.Length - count);
        if (toRead <= 0)
            return;
        do
        {
            int actuallyRead = reader.Read(buffer, writePosition, Math.Min(toRead, buffer.Length - writePosition));
            if (actuallyRead == 0)
            {
                endOfInput = true;
                return;
            }
            toRead -= actuallyRead;
            writePosition += actuallyRead;
            count += actuallyRead;
            if(writePosition == buffer.Length)
                writePosition = 0;
        } while(toRead > 0);
    }

    public void Skip(int charCount)
    {
        // Skipping is limited to one block so start stays within the data that has been buffered.
        if (charCount < 1 || charCount > blockSize)
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579472949), StringDecoder2.GetString(1579473102));
        start = GetOffset(charCount);
        count -= charCount;
    }
}
