using System;
using System.IO;

/// <summary>
/// Implements decoding of range-coded data. This class cannot be inherited.
/// </summary>
/// <remarks>
/// For internal use.
/// </remarks>
internal sealed class RangeDecoder2 : System.IDisposable
{
    private readonly BitStreamReader3 bitStream;

    private readonly Stream stream;

    private int range;

    private int bitCount;

    private long offset;

    /// <summary>
    /// Initializes a new instance of the <see cref="RangeDecoder2"/> class.
    /// </summary>
    /// <param name="data">
    /// Input data.
    /// </param>
    public RangeDecoder2(byte[] data)
    {
        // Starting state: a range of 255, a bit count of −16, and the first 24 bits of input
        // loaded into the offset.
        this.SetRange(255);
        this.SetBitCount(-16);
        this.stream = new MemoryStream(data);
        this.bitStream = new BitStreamReader3(this.stream);
        this.SetOffset(this.bitStream.ReadUInt24Ordered(true));
    }

    /// <summary>
    /// Gets range.
    /// </summary>
    internal int GetRange()
    {
        return this.range;
    }

    private void SetRange(int value)
    {
        this.range = value;
    }

    /// <summary>
    /// Gets bit count.
    /// </summary>
    internal int GetBitCount()
    {
        return this.bitCount;
    }

    private void SetBitCount(int value)
    {
        this.bitCount = value;
    }

    /// <summary>
    /// Gets offset.
    /// </summary>
    internal long GetOffset()
    {
        return this.offset;
    }

    private void SetOffset(long value)
    {
        this.offset = value;
    }

    /// <summary>
    /// Decodes a value from a sequence of probabilities.
    /// </summary>
    /// <param name="key">
    /// Probabilities of zero, terminated by zero.
    /// </param>
    public int DecodeBytes(byte[] key)
    {
        int result = 0;
        foreach (byte item in key)
        {
            if (item == 0)
            {
                break;
            }

            result = (result << 1) + this.DecodeBit((int)item);
        }

        return result;
    }

    /// <summary>
    /// Decodes number.
    /// </summary>
    public int DecodeNumber()
    {
        // Seven bits doubled give an even value from 0 to 254. Zero is turned into 1, so the
        // result is never 0.
        int value = this.DecodeBits(7) << 1;
        return value + Convert.ToInt32(value == 0);
    }

    /// <summary>
    /// Reads next bit.
    /// </summary>
    public byte DecodeEvenBit()
    {
        return this.DecodeBit(128);
    }

    /// <summary>
    /// Reads next bit with probability of its zero.
    /// </summary>
    /// <param name="probabilityOfZero">
    /// Probability of zero.
    /// </param>
    public byte DecodeBit(int probabilityOfZero)
    {
        long accumulator = this.ReadNormalized();
        // The split point scales with the probability. For example, a range of 255 with
        // probability 128 gives 1 + (254 × 128 >> 8) = 128.
        int delta = 1 + ((this.GetRange() - 1) * probabilityOfZero >> 8);
        // The offset holds 16 more bits of precision than the range, so the split is shifted to
        // match before comparing.
        int sizeOfDelta = delta << 16;
        // Values at or above the split decode as 1 and keep the upper part of the interval. Values
        // below decode as 0 and keep the lower part.
        bool result = accumulator >= sizeOfDelta;
        this.SetRange(result ? this.GetRange() - delta : delta);
        this.SetOffset(result ? accumulator - sizeOfDelta : accumulator);
        return Convert.ToByte(result);
    }

    /// <summary>
    /// Reads next bit with probability of its zero.
    /// </summary>
    /// <param name="probabilityOfZero">
    /// Probability of zero.
    /// </param>
    public int DecodeBoolean(int probabilityOfZero)
    {
        long accumulator = this.ReadNormalized();
        int delta = 1 + ((this.GetRange() - 1) * probabilityOfZero >> 8);
        int sizeOfDelta = delta << 16;
        if (accumulator >= sizeOfDelta)
        {
            this.SetRange(this.GetRange() - delta);
            this.SetOffset(accumulator - sizeOfDelta);
            return 1;
        }

        this.SetRange(delta);
        this.SetOffset(accumulator);
        return 0;
    }

    /// <summary>
    /// Decodes signed number.
    /// </summary>
    /// <param name = "bits">Number of bits.</param>
    public int DecodeSigned(int bits)
    {
        // A first bit of zero means the value is 0, and no magnitude or sign bits are read.
        if (this.DecodeEvenBit() == 0)
        {
            return 0;
        }

        int v = this.DecodeBits(bits);
        if (this.DecodeEvenBit() != 0)
        {
            v = -v;
        }

        return v;
    }

    /// <summary>
    /// Decodes number.
    /// </summary>
    /// <param name = "table">Decoding tree.</param>
    /// <param name = "possibleValues">Probabilities of zero.</param>
    public int DecodeTree(sbyte[][] table, byte[] possibleValues)
    {
        int index = 0;
        do
        {
            index = table[index][this.DecodeBit(possibleValues[index])];
        }
        while(index > 0);

        return -index;
    }

    /// <summary>
    /// Decodes next number.
    /// </summary>
    /// <param name = "bits">Number of bits.</param>
    public int DecodeBits(int bits)
    {
        int result = 0;
        while (bits > 0)
        {
            result = (result << 1) | this.DecodeEvenBit();
            bits--;
        }

        return result;
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        this.stream.Dispose();
    }

    private long ReadNormalized()
    {
        // The table gives, for the current range, the shift that brings it back into working size.
        // The offset is shifted by the same amount.
        int writtenBits = CodeTables2.CodeTable02[this.GetRange()];
        int numberOfAvailableBits = this.GetBitCount();
        long accumulator = this.GetOffset();
        this.SetRange(this.GetRange() << writtenBits);
        accumulator <<= writtenBits;
        numberOfAvailableBits += writtenBits;
        // Refills 16 bits once enough room has opened. After the end of the data no refill
        // happens, and zeros are shifted in instead.
        if (numberOfAvailableBits >= 0 && stream.Position < stream.Length)
        {
            accumulator |= this.bitStream.ReadUInt16Ordered(true) << numberOfAvailableBits;
            numberOfAvailableBits -= 16;
        }

        this.SetBitCount(numberOfAvailableBits);
        return accumulator;
    }
}
