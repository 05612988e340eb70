/*
 * Sizes and converts the blocks of a modular exponentiation in which the pair's first value is the
 * modulus and its second is the exponent. Initialize must run first, because it sets the input and
 * output block sizes from the modulus bit length. WriteRecord then pads each result to the output
 * size.
 */
using System;

internal sealed class RowPaddingCalculator
{
    private FlaggedPair pair;
    private int bitLength;
    private int leadingBytes;
    private int trailingBytes;

    public RowPaddingCalculator()
    {
    }

    public void Initialize(bool forEncryption, FlaggedPair pair)
    {
        this.pair = pair;
        bitLength = this.pair.GetFirst().GetBitLength();
        // For a 1024-bit modulus, encryption gives 127 leading and 128 trailing bytes, and
        // decryption swaps the two values.
        SetLeadingBytes(ComputeLeading(bitLength, forEncryption));
        SetTrailingBytes(ComputeTrailing(bitLength, forEncryption));
    }

    public int LeadingBytes()
    {
        return leadingBytes;
    }

    private void SetLeadingBytes(int value)
    {
        leadingBytes = value;
    }

    public int TrailingBytes()
    {
        return trailingBytes;
    }

    private void SetTrailingBytes(int value)
    {
        trailingBytes = value;
    }

    private static int ComputeLeading(int bits, bool forEncryption)
    {
        if (!forEncryption)
        {
            return (bits + 7) / 8;
        }
        return (bits - 1) / 8;
    }

    private static int ComputeTrailing(int bits, bool forEncryption)
    {
        if (!forEncryption)
        {
            return (bits - 1) / 8;
        }
        return (bits + 7) / 8;
    }

    public BigNumber CreateRecord(byte[] data, int offset, int length)
    {
        // The sign argument 1 makes the bytes read as a positive magnitude.
        return new BigNumber(1, data, offset, length);
    }

    public int WriteRecord(BigNumber value, byte[] output, int offset)
    {
        // Zeros on the left bring every record to exactly TrailingBytes bytes, so the value must
        // be no longer than that.
        int padding = TrailingBytes() - value.GetByteLength();
        Array.Clear(output, offset, padding);
        offset += padding;
        value.WriteTo(output, offset);
        return TrailingBytes();
    }

    public BigNumber ApplyLayout(BigNumber value)
    {
        return value.ModPow(pair.GetSecond(), pair.GetFirst());
    }
}
