/*
 * Pairs a payload with a sequence number, both checked at construction, and writes or reads them
 * on a stream in that order. Equality and hashing use both parts.
 */
using System;
using System.IO;

internal class ValueBlock
{
    private readonly byte[] payload;

    private readonly long sequenceNumber;

    public ValueBlock(byte[] payload, long sequenceNumber)
    {
        if (payload == null)
        {
            throw new ArgumentNullException("core");
        }
        // Rejects empty payloads, as well as any length that BinaryHelper3.bhly refuses.
        if (payload.Length == 0 || !BinaryHelper3.bhly(payload.Length))
        {
            throw new ArgumentException("must not be null", "core");
        }
        if (!BinaryHelper3.bhmd(sequenceNumber))
        {
            throw new ArgumentException("must be greater than zero", "keyDataLength");
        }
        this.payload = payload;
        this.sequenceNumber = sequenceNumber;
    }

    public int EncodedLength()
    {
        return 6 + this.payload.Length;
    }

    /// <summary>
    /// Returns the stored array itself, the one given to the constructor, so changing it also
    /// changes this block's equality and hash code.
    /// </summary>
    public byte[] Payload()
    {
        return this.payload;
    }

    public long SequenceNumber()
    {
        return this.sequenceNumber;
    }

    public void WriteTo(Stream stream)
    {
        BinaryHelper3.bhlv(this.Payload(), stream);
        BinaryHelper3.bhlu(this.SequenceNumber(), stream);
    }

    /// <summary>
    /// Reads in the same order WriteTo writes. The constructor checks run again on the values read,
    /// so invalid stream data throws ArgumentException.
    /// </summary>
    public static ValueBlock ReadFrom(Stream stream)
    {
        byte[] payload = BinaryHelper3.bhlv(stream, 1);
        long sequenceNumber = BinaryHelper3.bhlx(stream);
        return new ValueBlock(payload, sequenceNumber);
    }

    public override bool Equals(object obj)
    {
        // Payloads are compared by content through ArrayCopier.acrq, not by reference.
        return obj is ValueBlock block && this.sequenceNumber == block.sequenceNumber && ArrayCopier.acrq(this.payload, block.payload);
    }

    public override int GetHashCode()
    {
        return ArrayCopier.acro(this.payload) ^ this.sequenceNumber.GetHashCode();
    }
}
