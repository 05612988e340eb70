/*
 * Holds a key, an IV and a byte stream, together with a counter and a sequence number that callers
 * set between calls. EncryptPayload feeds the stream a fixed block built from the key, the two
 * numbers and the IV, then reads the stream's output into the caller's buffer. It can then advance
 * the counter by one.
 */
using System;

internal sealed class PacketWrapper
{
    private readonly byte[] key;

    private readonly byte[] iv;

    private readonly IByteStream stream;

    private int counter;

    private int sequenceNumber;

    public PacketWrapper(byte[] key, byte[] iv, IByteStream stream)
    {
        this.key = key;
        this.iv = iv;
        this.stream = stream;
    }

    /// <summary>
    /// GetKey and GetIv return ArrayCopier.acrp's result, while RawKey and RawIv return the stored
    /// arrays themselves.
    /// </summary>
    public byte[] GetKey()
    {
        return ArrayCopier.acrp(key);
    }

    public byte[] GetIv()
    {
        return ArrayCopier.acrp(iv);
    }

    public int GetCounter()
    {
        return counter;
    }

    public void SetCounter(int value)
    {
        counter = value;
    }

    public int GetSequenceNumber()
    {
        return sequenceNumber;
    }

    public void SetSequenceNumber(int value)
    {
        sequenceNumber = value;
    }

    public byte[] EncryptPayload(bool advanceCounter, byte[] buffer, int offset)
    {
        // The buffer must have at least stream.Position() bytes free from offset onward.
        if (buffer.Length - offset < stream.Position())
        {
            throw new ArgumentException(StringTable.xjd(-301613856), StringTable.xjd(-301614030));
        }

        int num = GetSequenceNumber();
        int num2 = GetCounter();
        stream.WriteBytes(RawKey(), 0, RawKey().Length);
        // The sequence number goes in as four big-endian bytes, and only the low 16 bits of the
        // counter follow; for example, counter 0x12345 is written as 23 45.
        stream.WriteByte((byte)(num >> 24));
        stream.WriteByte((byte)(num >> 16));
        stream.WriteByte((byte)(num >> 8));
        stream.WriteByte((byte)num);
        stream.WriteByte((byte)(num2 >> 8));
        stream.WriteByte((byte)num2);
        stream.WriteByte(byte.MaxValue);
        stream.WriteBytes(iv, 0, iv.Length);
        stream.ReadBytes(buffer, offset);
        // Only the field is incremented; the bytes already written used the old value.
        if (advanceCounter)
        {
            int num3 = ++num2;
            SetCounter(num3);
        }

        return buffer;
    }

    public byte[] RawKey()
    {
        return key;
    }

    public byte[] RawIv()
    {
        return iv;
    }
}
