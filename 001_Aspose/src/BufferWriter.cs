/*
 * Computes SHA-3 digests of 224, 256, 384 or 512 bits on top of Sha3Digest, adding the SHA-3
 * domain bits before the base class pads and squeezes. The streaming path runs through DoFinal and
 * FinishBits, which merge those two bits with any pending partial byte. Absorb is a separate
 * one-shot routine over 64-bit words that builds and permutes its own Keccak state.
 */
using System;

internal sealed class BufferWriter : Sha3Digest
{
  public BufferWriter()
    : this(256)
  {
  }

  /// <summary>
  /// Any other length throws ArgumentException before the base constructor runs.
  /// </summary>
  public BufferWriter(int bitLength)
    : base(CheckBitLength(bitLength))
  {
  }

  public BufferWriter(BufferWriter source)
    : base((Sha3Digest) source)
  {
  }

  internal static void Absorb(ulong[] data, int offset, int bitCount, byte[] output, int outputOffset, int outputBits)
  {
    int wordCount = bitCount + 63 >> 6;
    ArgumentChecks.CheckDataLength(offset > data.Length - wordCount, StringTable.Get(-301825750));
    int length = outputBits + 7 >> 3;
    ArgumentChecks.CheckOutputLength(output, outputOffset, length, StringTable.Get(-301823028));
    // Only whole bytes are accepted, so a bitCount of 100 throws here.
    if ((bitCount & 7) != 0)
      throw new ArgumentOutOfRangeException(StringTable.Get(-301819514));
    switch (outputBits)
    {
      case 224:
      case 256:
      case 384:
      case 512:
        // The rate is the 1600-bit state minus twice the output size: 256 bits gives 1088 bits, or
        // 17 lanes absorbed per permutation.
        int rate = 1600 - (outputBits << 1);
        int rateWords = rate >> 6;
        ulong[] state = new ulong[25];
        while (bitCount >= rate)
        {
          BinaryArrayEncoder.XorTo(rateWords, data, offset, state, 0);
          offset += rateWords;
          bitCount -= rate;
          Sha3Digest.PermuteState(state);
        }
        int index = bitCount >> 6;
        int remainingBits = bitCount & 63;
        BinaryArrayEncoder.XorTo(index, data, offset, state, 0);
        // The value 6 places the domain bits 01 and the first pad bit right after the message; the
        // lane's leftover message bits, masked from the next word, sit below them.
        ulong padding = 6;
        if (remainingBits != 0)
        {
          padding <<= remainingBits;
          padding |= data[offset + index] & ~(ulong.MaxValue << remainingBits);
        }
        state[index] ^= padding;
        state[rateWords - 1] ^= 9223372036854775808UL;
        Sha3Digest.PermuteState(state);
        int outputWords = outputBits >> 6;
        ByteConverter2.UInt64ToLittleEndian(state, 0, outputWords, output, outputOffset);
        // Only 224 has bit 32 set: three full lanes give 24 bytes, and the low half of the fourth
        // adds 4, for 28.
        if ((outputBits & 32) == 0)
          break;
        ByteConverter2.UInt32ToLittleEndian((uint) state[outputWords], output, outputOffset + (outputWords << 3));
        break;
      default:
        throw new ArgumentOutOfRangeException(StringTable.Get(-301819405));
    }
  }

  private static int CheckBitLength(int bitLength)
  {
    switch (bitLength)
    {
      case 224:
      case 256:
      case 384:
      case 512:
        return bitLength;
      default:
        throw new ArgumentException(bitLength.ToString() + StringTable.Get(-301819416), StringTable.Get(-301819447));
    }
  }

  public override string AlgorithmName()
  {
    return StringTable.Get(-301819450) + this.defaultOutputBits.ToString();
  }

  public override int DoFinal(byte[] output, int outputOffset)
  {
    this.AbsorbBits((byte) 2, 2);
    return base.DoFinal(output, outputOffset);
  }

  protected override int FinishBits(byte[] output, int outputOffset, byte partialByte, int partialBits)
  {
    if (partialBits < 0 || partialBits > 7)
      throw new ArgumentException(StringTable.Get(-301819598), StringTable.Get(-301819631));
    // With 7 partial bits the domain bits occupy bits 7 and 8, making 9 bits: the low byte is
    // absorbed here and one bit is passed on to the base.
    int bits = (int) partialByte & (1 << partialBits) - 1 | 2 << partialBits;
    int bitCount = partialBits + 2;
    if (bitCount >= 8)
    {
      this.AbsorbByte((byte) bits);
      bitCount -= 8;
      bits >>= 8;
    }
    return base.FinishBits(output, outputOffset, (byte) bits, bitCount);
  }

  public override CounterModeCipher Copy()
  {
    return (CounterModeCipher) new BufferWriter(this);
  }
}
