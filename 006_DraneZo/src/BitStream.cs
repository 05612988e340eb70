/*
 * Reads a byte array one bit at a time, either from bit 7 down to 0 of each byte or from bit 0 up
 * to 7. It loads the next byte only when the current one is used up. position is the index of the
 * next byte to load, and bitIndex starts one step before the first bit, so the first read loads
 * buffer[position].
 */
using System;

internal sealed class BitStream {
    private byte[] buffer;
    private int position;
    private bool lsbFirst;
    private int currentByte;
    private int bitIndex;
    public BitStream(byte[] buf, bool lsbFirst) {
        buffer = buf;
        this.lsbFirst = lsbFirst;
        bitIndex = (lsbFirst ? 7 : 0);
    }
    public int GetBytePosition() {
        return position;
    }
    public void SetBytePosition(int pos) {
        // Resetting bitIndex drops any half-read byte. pos may equal the buffer length, but the
        // next read then throws IndexOutOfRangeException.
        if (pos < 0) {
            throw new ArgumentException(StringTable5.Lookup(-844873710));
        }
        if (pos > buffer.Length) {
            throw new ArgumentException(StringTable5.Lookup(-844873587));
        }
        position = pos;
        bitIndex = (lsbFirst ? 7 : 0);
    }
    public bool ReadBit() {
        if (lsbFirst) {
            return ReadBitLsbFirst();
        }
        return ReadBitMsbFirst();
    }
    /// <summary>
    /// The first bit read becomes the most significant. For example, reading 3 bits MSB-first from
    /// byte 160 (10100000) gives 1, 0, 1, which is 5. A numBits of 0 or less returns 0.
    /// </summary>
    public int ReadBits(int numBits) {
        int result = 0;
        for (int i = numBits - 1; i >= 0; i--) {
            result <<= 1;
            if (ReadBit()) {
                result |= 1;
            }
        }
        return result;
    }
    private bool ReadBitMsbFirst() {
        bitIndex--;
        if (bitIndex < 0) {
            currentByte = buffer[position];
            position++;
            bitIndex = 7;
        }
        byte mask = (byte)(1 << bitIndex);
        return (currentByte & mask) == mask;
    }
    private bool ReadBitLsbFirst() {
        bitIndex++;
        if (bitIndex > 7) {
            currentByte = buffer[position];
            position++;
            bitIndex = 0;
        }
        byte mask = (byte)(1 << bitIndex);
        return (currentByte & mask) == mask;
    }
}
