/*
 * Feeds bytes into four-byte blocks, handing each full block to the derived class's ProcessBlock
 * while counting total bytes. Pad finishes the input by appending 0x80 and zero bytes up to a
 * block boundary, then passes the bit length to ProcessLength before calling ProcessFinal. Flush
 * clears the buffer and the count so input can start again.
 */
using System;
using System.Runtime.CompilerServices;

internal abstract class BlockHashBase2 : IByteStream, CounterModeCipher {
    private byte[] buffer;

    private int bufferOffset;

    private long byteCount;

    internal abstract void ProcessBlock(byte[] block, int offset);

    internal abstract void ProcessLength(long bitLength);

    internal abstract void ProcessFinal();

    [SpecialName]
    public abstract string ReadText();

    public abstract int Position();

    public abstract int ReadBytes(byte[] output, int offset);

    public abstract CounterModeCipher Snapshot();

    public abstract void Restore(CounterModeCipher state);

    internal BlockHashBase2() {
        buffer = new byte[4];
    }

    /// <summary>
    /// Copies the partial block, its fill offset and the byte count from another instance.
    /// </summary>
    internal BlockHashBase2(BlockHashBase2 other) {
        buffer = new byte[other.buffer.Length];
        CopyStateFrom(other);
    }

    protected void CopyStateFrom(BlockHashBase2 other) {
        Array.Copy(other.buffer, 0, buffer, 0, other.buffer.Length);
        bufferOffset = other.bufferOffset;
        byteCount = other.byteCount;
    }

    public void WriteByte(byte value) {
        buffer[bufferOffset++] = value;
        if (bufferOffset == buffer.Length) {
            ProcessBlock(buffer, 0);
            bufferOffset = 0;
        }
        byteCount += 1L;
    }

    public void WriteBytes(byte[] input, int offset, int length) {
        length = Math.Max(0, length);
        int index = 0;
        if (bufferOffset != 0) {
            while (index < length) {
                buffer[bufferOffset++] = input[offset + index++];
                if (bufferOffset == 4) {
                    ProcessBlock(buffer, 0);
                    bufferOffset = 0;
                    break;
                }
            }
        }
        // Example: with bufferOffset 2 and length 11, two bytes complete the buffer, blocks start
        // at indexes 2 and 6 straight from input, and the last byte is buffered; limit keeps index
        // + 4 within length.
        int limit = length - 3;
        while (index < limit) {
            ProcessBlock(input, offset + index);
            index += 4;
        }
        while (index < length) {
            buffer[bufferOffset++] = input[offset + index++];
        }
        byteCount += (long)length;
    }

    public void Pad() {
        // The bit length is captured before the padding bytes are written, so it counts only real
        // input; five bytes give 40.
        long bitLength = byteCount << 3;
        WriteByte(128);
        while (bufferOffset != 0) {
            WriteByte(0);
        }
        ProcessLength(bitLength);
        ProcessFinal();
    }

    public virtual void Flush() {
        byteCount = 0L;
        bufferOffset = 0;
        Array.Clear(buffer, 0, buffer.Length);
    }

    public int Length() {
        return 16 << 2;
    }
}
