/*
 * Computes a SHA-1 digest incrementally. Bytes collect into a 4-byte buffer, and each full
 * big-endian word goes into the schedule array W. Once 16 words are present, Small_Block
 * compresses them into the five chaining values. Finish appends the 0x80 marker, zero-pads to a
 * word boundary and places the bit length in the last two schedule words. FinalizeHash writes the
 * chaining values big-endian and resets the instance, so it can be reused. Clone and CopyFrom copy
 * the whole state, so a partial hash can be continued along two paths.
 */
using System;

internal sealed class Sha1Hasher2
{
  /// <summary>
  /// Holds the bytes of a partly filled 32-bit word, and _bufferCount says how many (0 to 3 between
  /// calls).
  /// </summary>
  private byte[] _buffer = new byte[4];
  private int _bufferCount;
  /// <summary>
  /// Total bytes fed in, later turned into the bit length for padding.
  /// </summary>
  private long _count;
  private uint H1;
  private uint H2;
  private uint H3;
  private uint H4;
  private uint H5;
  /// <summary>
  /// Number of message words already placed in W for the current 64-byte block, 0 to 15 between
  /// calls.
  /// </summary>
  private int W_Lim;
  private uint[] W = new uint[80];

  public Sha1Hasher2()
  {
    this.Reset();
  }

  public Sha1Hasher2(Sha1Hasher2 src)
  {
    this.CopyState(src);
  }

  public void UpdateByte(byte b)
  {
    this._buffer[this._bufferCount++] = b;
    if (this._bufferCount == this._buffer.Length)
    {
      this.ProcessWord(this._buffer, 0);
      this._bufferCount = 0;
    }
    ++this._count;
  }

  public void UpdateRange(byte[] rgb, int ib, int cb)
  {
    // A negative count is treated as zero, so nothing is read.
    cb = Math.Max(0, cb);
    int num1 = 0;
    // A partly filled word is topped up first. With 3 bytes buffered and cb 10, one byte completes
    // the word, num2 becomes ((10 - 1) & -4) + 1 = 9, so bytes 1 to 8 are taken as two whole
    // words, and byte 9 is buffered.
    if (this._bufferCount != 0)
    {
      while (num1 < cb)
      {
        this._buffer[this._bufferCount++] = rgb[ib + num1++];
        if (this._bufferCount == 4)
        {
          this.ProcessWord(this._buffer, 0);
          this._bufferCount = 0;
          break;
        }
      }
    }
    int num2 = (cb - num1 & -4) + num1;
    while (num1 < num2)
    {
      this.ProcessWord(rgb, ib + num1);
      num1 += 4;
    }
    while (num1 < cb)
      this._buffer[this._bufferCount++] = rgb[ib + num1++];
    this._count += (long) cb;
  }

  public void Finish()
  {
    // The length is read before padding, because UpdateByte also increments _count.
    long num = this._count << 3;
    this.UpdateByte((byte) 128);
    // Zeros are added until the word is complete. After 5 bytes, the 0x80 makes 2 bytes buffered
    // and two zeros finish the word.
    while (this._bufferCount != 0)
      this.UpdateByte((byte) 0);
    this.WriteLength(num);
    this.Small_Block();
  }

  public int GetBlockSize()
  {
    return 64;
  }

  /// <summary>
  /// The buffer and W contents are copied rather than shared, so source and copy can keep hashing
  /// independently.
  /// </summary>
  private void CopyState(Sha1Hasher2 src)
  {
    this._buffer = new byte[src._buffer.Length];
    Buffer.BlockCopy((Array) src._buffer, 0, (Array) this._buffer, 0, src._buffer.Length);
    this._bufferCount = src._bufferCount;
    this._count = src._count;
    this.H1 = src.H1;
    this.H2 = src.H2;
    this.H3 = src.H3;
    this.H4 = src.H4;
    this.H5 = src.H5;
    Array.Copy((Array) src.W, 0, (Array) this.W, 0, src.W.Length);
    this.W_Lim = src.W_Lim;
  }

  public int GetDigestSize()
  {
    return 20;
  }

  public void ProcessWord(byte[] block, int ibStart)
  {
    this.W[this.W_Lim] = GetUInt32(block, ibStart);
    Sha1Hasher2 hasher = this;
    int num = hasher.W_Lim + 1;
    hasher.W_Lim = num;
    if (num != 16)
      return;
    this.Small_Block();
  }

  public void WriteLength(long n)
  {
    // With 15 words used there is no room for the two length words, so that block is compressed
    // first. For example, 57 bytes pad to 15 words and need an extra block.
    if (this.W_Lim > 14)
      this.Small_Block();
    this.W[14] = (uint) (n >> 32);
    this.W[15] = (uint) n;
  }

  public int FinalizeHash(byte[] block, int ibStart)
  {
    this.Finish();
    GetBytes(this.H1, block, ibStart);
    GetBytes(this.H2, block, ibStart + 4);
    GetBytes(this.H3, block, ibStart + 8);
    GetBytes(this.H4, block, ibStart + 12);
    GetBytes(this.H5, block, ibStart + 16);
    // State is reset after output, so finalizing again with no new input gives the digest of empty
    // input.
    this.Reset();
    return 20;
  }

  public void Reset()
  {
    this._count = 0L;
    this._bufferCount = 0;
    Array.Clear((Array) this._buffer, 0, this._buffer.Length);
    // These are the standard SHA-1 initial chaining values.
    this.H1 = 1732584193U;
    this.H2 = 4023233417U;
    this.H3 = 2562383102U;
    this.H4 = 271733878U;
    this.H5 = 3285377520U;
    this.W_Lim = 0;
    Array.Clear((Array) this.W, 0, this.W.Length);
  }

  private static uint F(uint x, uint y, uint z)
  {
    // F picks y where x has 1 bits and z elsewhere, G is the parity of its inputs and H is the
    // bitwise majority. Rounds 0 to 19 use F, 20 to 39 and 60 to 79 use G, and 40 to 59 use H.
    return (uint) ((int) x & (int) y | (int) ~x & (int) z);
  }

  private static uint G(uint x, uint y, uint z)
  {
    return x ^ y ^ z;
  }

  private static uint H(uint x, uint y, uint z)
  {
    return (uint) ((int) x & (int) y | (int) x & (int) z | (int) y & (int) z);
  }

  private void Small_Block()
  {
    // Expands the 16 message words into 80 words, rotating each XOR result left by one bit.
    for (int index = 16; index < 80; ++index)
    {
      uint num = this.W[index - 3] ^ this.W[index - 8] ^ this.W[index - 14] ^ this.W[index - 16];
      this.W[index] = num << 1 | num >> 31;
    }
    uint num1 = this.H1;
    uint num2 = this.H2;
    uint num3 = this.H3;
    uint num4 = this.H4;
    uint num5 = this.H5;
    int num6 = 0;
    // Each pass runs five rounds and rotates the roles of the five variables instead of moving
    // values, so four passes make 20 rounds while num6 walks through W.
    for (int index = 0; index < 4; ++index)
    {
      num5 += (num1 << 5 | num1 >> 27) + Sha1Hasher2.F(num2, num3, num4) + this.W[num6++] + 1518500249U;
      num2 = num2 << 30 | num2 >> 2;
      num4 += (num5 << 5 | num5 >> 27) + Sha1Hasher2.F(num1, num2, num3) + this.W[num6++] + 1518500249U;
      num1 = num1 << 30 | num1 >> 2;
      num3 += (num4 << 5 | num4 >> 27) + Sha1Hasher2.F(num5, num1, num2) + this.W[num6++] + 1518500249U;
      num5 = num5 << 30 | num5 >> 2;
      num2 += (num3 << 5 | num3 >> 27) + Sha1Hasher2.F(num4, num5, num1) + this.W[num6++] + 1518500249U;
      num4 = num4 << 30 | num4 >> 2;
      num1 += (num2 << 5 | num2 >> 27) + Sha1Hasher2.F(num3, num4, num5) + this.W[num6++] + 1518500249U;
      num3 = num3 << 30 | num3 >> 2;
    }
    for (int index = 0; index < 4; ++index)
    {
      num5 += (num1 << 5 | num1 >> 27) + Sha1Hasher2.G(num2, num3, num4) + this.W[num6++] + 1859775393U;
      num2 = num2 << 30 | num2 >> 2;
      num4 += (num5 << 5 | num5 >> 27) + Sha1Hasher2.G(num1, num2, num3) + this.W[num6++] + 1859775393U;
      num1 = num1 << 30 | num1 >> 2;
      num3 += (num4 << 5 | num4 >> 27) + Sha1Hasher2.G(num5, num1, num2) + this.W[num6++] + 1859775393U;
      num5 = num5 << 30 | num5 >> 2;
      num2 += (num3 << 5 | num3 >> 27) + Sha1Hasher2.G(num4, num5, num1) + this.W[num6++] + 1859775393U;
      num4 = num4 << 30 | num4 >> 2;
      num1 += (num2 << 5 | num2 >> 27) + Sha1Hasher2.G(num3, num4, num5) + this.W[num6++] + 1859775393U;
      num3 = num3 << 30 | num3 >> 2;
    }
    for (int index = 0; index < 4; ++index)
    {
      num5 += (num1 << 5 | num1 >> 27) + Sha1Hasher2.H(num2, num3, num4) + this.W[num6++] + 2400959708U;
      num2 = num2 << 30 | num2 >> 2;
      num4 += (num5 << 5 | num5 >> 27) + Sha1Hasher2.H(num1, num2, num3) + this.W[num6++] + 2400959708U;
      num1 = num1 << 30 | num1 >> 2;
      num3 += (num4 << 5 | num4 >> 27) + Sha1Hasher2.H(num5, num1, num2) + this.W[num6++] + 2400959708U;
      num5 = num5 << 30 | num5 >> 2;
      num2 += (num3 << 5 | num3 >> 27) + Sha1Hasher2.H(num4, num5, num1) + this.W[num6++] + 2400959708U;
      num4 = num4 << 30 | num4 >> 2;
      num1 += (num2 << 5 | num2 >> 27) + Sha1Hasher2.H(num3, num4, num5) + this.W[num6++] + 2400959708U;
      num3 = num3 << 30 | num3 >> 2;
    }
    for (int index = 0; index < 4; ++index)
    {
      num5 += (num1 << 5 | num1 >> 27) + Sha1Hasher2.G(num2, num3, num4) + this.W[num6++] + 3395469782U;
      num2 = num2 << 30 | num2 >> 2;
      num4 += (num5 << 5 | num5 >> 27) + Sha1Hasher2.G(num1, num2, num3) + this.W[num6++] + 3395469782U;
      num1 = num1 << 30 | num1 >> 2;
      num3 += (num4 << 5 | num4 >> 27) + Sha1Hasher2.G(num5, num1, num2) + this.W[num6++] + 3395469782U;
      num5 = num5 << 30 | num5 >> 2;
      num2 += (num3 << 5 | num3 >> 27) + Sha1Hasher2.G(num4, num5, num1) + this.W[num6++] + 3395469782U;
      num4 = num4 << 30 | num4 >> 2;
      num1 += (num2 << 5 | num2 >> 27) + Sha1Hasher2.G(num3, num4, num5) + this.W[num6++] + 3395469782U;
      num3 = num3 << 30 | num3 >> 2;
    }
    // The block result is added into the chaining values. Only words 0 to 15 are cleared because
    // the expansion overwrites words 16 to 79 for the next block.
    this.H1 += num1;
    this.H2 += num2;
    this.H3 += num3;
    this.H4 += num4;
    this.H5 += num5;
    this.W_Lim = 0;
    Array.Clear((Array) this.W, 0, 16);
  }

  /// <summary>
  /// Writes the value big-endian, most significant byte first.
  /// </summary>
  private static void GetBytes(uint iValue, byte[] bytes, int offset)
  {
    bytes[offset] = (byte) (iValue >> 24);
    bytes[offset + 1] = (byte) (iValue >> 16);
    bytes[offset + 2] = (byte) (iValue >> 8);
    bytes[offset + 3] = (byte) iValue;
  }

  private static uint GetUInt32(byte[] bytes, int offset)
  {
    // Reads four bytes as a big-endian word, the inverse of GetBytes.
    return (uint) bytes[offset] << 24 | (uint) bytes[offset + 1] << 16 | (uint) bytes[offset + 2] << 8 | (uint) bytes[offset + 3];
  }

  public Sha1Hasher2 Clone()
  {
    return new Sha1Hasher2(this);
  }

  public void CopyFrom(Sha1Hasher2 src)
  {
    this.CopyState(src);
  }
}
