/*
 * Computes the 16-byte MD4 digest of a byte array or a slice of it. HashCore fills a 64-byte
 * buffer and runs Transform on each full block, while a 64-bit bit count is kept across the two
 * count words. FinalizeHash pads the message, appends that bit count and writes the four state
 * words out little-endian. It then resets the state, so one instance can hash again.
 */
using System;

#nullable disable

internal sealed class Md4Hasher
{
  /// <summary>
  /// The four 32-bit chaining words that Transform updates block by block.
  /// </summary>
  private uint[] state;
  private byte[] buffer;
  /// <summary>
  /// A 64-bit message length in bits: index 0 holds the low word and index 1 the high word.
  /// </summary>
  private uint[] count;
  private uint[] block;
  private byte[] digest;

  public Md4Hasher()
  {
    this.state = new uint[4];
    this.count = new uint[2];
    this.buffer = new byte[64];
    this.digest = new byte[16];
    this.block = new uint[16];
    this.Initialize();
  }

  /// <summary>
  /// Hashes the whole array; a null array throws when its Length is read.
  /// </summary>
  public byte[] ComputeHash(byte[] data) => this.ComputeHashRange(data, 0, data.Length);

  public byte[] ComputeHashRange(byte[] data, int offset, int length)
  {
    this.HashCore(data, offset, length);
    return this.FinalizeHash();
  }

  /// <summary>
  /// Loads the standard MD4 starting values and clears the byte count, the buffer and the scratch
  /// block.
  /// </summary>
  private void Initialize()
  {
    this.count[0] = 0U;
    this.count[1] = 0U;
    this.state[0] = 1732584193U;
    this.state[1] = 4023233417U;
    this.state[2] = 2562383102U;
    this.state[3] = 271733878U;
    Array.Clear((Array) this.buffer, 0, 64);
    Array.Clear((Array) this.block, 0, 16);
  }

  /// <summary>
  /// Appends bytes to the running hash, for example when it has 10 bytes buffered and receives 100
  /// more. The buffered count is 80 bits, 80&gt;&gt;3 is 10, and partLength is 54. The first 54
  /// input bytes fill the buffer, which is transformed. The loop skips because 54+63 is not below
  /// 100, and the last 46 bytes go to buffer position 0.
  /// </summary>
  internal void HashCore(byte[] input, int offset, int length)
  {
    int sourceIndex = (int) this.count[0] >>> 3 & 63;
    // The count goes up in bits. A smaller low word after the addition means it wrapped, so one is
    // carried into the high word. Bits shifted out of length<<3 are added by length>>29.
    this.count[0] += (uint) (length << 3);
    if ((long) this.count[0] < (long) (length << 3))
      ++this.count[1];
    this.count[1] += (uint) (length >> 29);
    int partLength = 64 - sourceIndex;
    int index = 0;
    if (length >= partLength)
    {
      Array.Copy((Array) input, offset, (Array) this.buffer, sourceIndex, partLength);
      this.Transform(this.state, this.buffer, 0);
      index = partLength;
      // Whole 64-byte blocks are transformed directly from the input, without copying them into
      // the buffer first.
      for (; index + 63 < length; index += 64)
        this.Transform(this.state, input, offset + index);
      sourceIndex = 0;
    }
    Array.Copy((Array) input, offset + index, (Array) this.buffer, sourceIndex, length - index);
  }

  internal byte[] FinalizeHash()
  {
    // The bit count is encoded before padding, because the padding calls to HashCore raise the
    // count.
    byte[] destinationArray = new byte[8];
    Md4Hasher.Encode(destinationArray, this.count);
    uint num1 = this.count[0] >> 3 & 63U;
    // Pads to 56 bytes mod 64, leaving room for the 8 length bytes. With 10 bytes buffered the
    // padding is 46 bytes. With 60 buffered it is 60, because 60+60 is 120, which is 56 mod 64.
    // The padding length is therefore always between 1 and 64.
    int num2 = (int) (num1 < 56U ? 56U - num1 : 120U - num1);
    this.HashCore(Md4Hasher.CreatePadding(num2), 0, num2);
    this.HashCore(destinationArray, 0, 8);
    Md4Hasher.Encode(this.digest, this.state);
    this.Initialize();
    // The returned array is the instance's digest field, so a later finalize overwrites its
    // contents.
    return this.digest;
  }

  /// <summary>
  /// Starts the padding with one 0x80 byte and follows it with zeros.
  /// </summary>
  private static byte[] CreatePadding(int length)
  {
    if (length <= 0)
      return (byte[]) null;
    byte[] padding = new byte[length];
    padding[0] = (byte) 128;
    return padding;
  }

  private static uint F(uint x, uint y, uint z)
  {
    return x & y | ~x & z;
  }

  private static uint G(uint x, uint y, uint z)
  {
    return x & y | x & z | y & z;
  }

  private static uint H(uint x, uint y, uint z) => x ^ y ^ z;

  /// <summary>
  /// Every shift passed in by Transform is between 3 and 19, so the right shift is between 13 and
  /// 29 bits.
  /// </summary>
  private static uint RotateLeft(uint value, byte shift)
  {
    return value << (int) shift | value >> 32 /*0x20*/ - (int) shift;
  }

  private static void Round1(ref uint a, uint b, uint c, uint d, uint x, byte shift)
  {
    a += Md4Hasher.F(b, c, d) + x;
    a = Md4Hasher.RotateLeft(a, shift);
  }

  /// <summary>
  /// Round 2 adds the standard MD4 round-2 constant to F's result.
  /// </summary>
  private static void Round2(ref uint a, uint b, uint c, uint d, uint x, byte shift)
  {
    a += Md4Hasher.G(b, c, d) + x + 1518500249U;
    a = Md4Hasher.RotateLeft(a, shift);
  }

  private static void Round3(ref uint a, uint b, uint c, uint d, uint x, byte shift)
  {
    a += Md4Hasher.H(b, c, d) + x + 1859775393U;
    a = Md4Hasher.RotateLeft(a, shift);
  }

  /// <summary>
  /// Writes each word least significant byte first. The output length decides the count: 16 bytes
  /// take 4 words and 8 bytes take 2.
  /// </summary>
  private static void Encode(byte[] output, uint[] input)
  {
    int index1 = 0;
    int index2 = 0;
    while (index2 < output.Length)
    {
      output[index2] = (byte) input[index1];
      output[index2 + 1] = (byte) (input[index1] >> 8);
      output[index2 + 2] = (byte) (input[index1] >> 16 /*0x10*/);
      output[index2 + 3] = (byte) (input[index1] >> 24);
      ++index1;
      index2 += 4;
    }
  }

  /// <summary>
  /// Reads as many little-endian words as the output holds, so 64 bytes from offset for the 16-word
  /// block.
  /// </summary>
  private static void Decode(uint[] output, byte[] input, int offset)
  {
    int index = 0;
    int position = offset;
    while (index < output.Length)
    {
      output[index] = (uint) ((int) input[position] | (int) input[position + 1] << 8 | (int) input[position + 2] << 16 /*0x10*/ | (int) input[position + 3] << 24);
      ++index;
      position += 4;
    }
  }

  /// <summary>
  /// Runs three rounds of 16 steps over one 64-byte block. The working registers rotate roles each
  /// step, and round 2 takes the words column-wise, in steps of 4. Round 3 takes them in a
  /// bit-reversed order: 0, 8, 4, 12 and so on.
  /// </summary>
  private void Transform(uint[] words, byte[] input, int offset)
  {
    uint a = words[0];
    uint b = words[1];
    uint c = words[2];
    uint d = words[3];
    Md4Hasher.Decode(this.block, input, offset);
    Md4Hasher.Round1(ref a, b, c, d, this.block[0], (byte) 3);
    Md4Hasher.Round1(ref d, a, b, c, this.block[1], (byte) 7);
    Md4Hasher.Round1(ref c, d, a, b, this.block[2], (byte) 11);
    Md4Hasher.Round1(ref b, c, d, a, this.block[3], (byte) 19);
    Md4Hasher.Round1(ref a, b, c, d, this.block[4], (byte) 3);
    Md4Hasher.Round1(ref d, a, b, c, this.block[5], (byte) 7);
    Md4Hasher.Round1(ref c, d, a, b, this.block[6], (byte) 11);
    Md4Hasher.Round1(ref b, c, d, a, this.block[7], (byte) 19);
    Md4Hasher.Round1(ref a, b, c, d, this.block[8], (byte) 3);
    Md4Hasher.Round1(ref d, a, b, c, this.block[9], (byte) 7);
    Md4Hasher.Round1(ref c, d, a, b, this.block[10], (byte) 11);
    Md4Hasher.Round1(ref b, c, d, a, this.block[11], (byte) 19);
    Md4Hasher.Round1(ref a, b, c, d, this.block[12], (byte) 3);
    Md4Hasher.Round1(ref d, a, b, c, this.block[13], (byte) 7);
    Md4Hasher.Round1(ref c, d, a, b, this.block[14], (byte) 11);
    Md4Hasher.Round1(ref b, c, d, a, this.block[15], (byte) 19);
    Md4Hasher.Round2(ref a, b, c, d, this.block[0], (byte) 3);
    Md4Hasher.Round2(ref d, a, b, c, this.block[4], (byte) 5);
    Md4Hasher.Round2(ref c, d, a, b, this.block[8], (byte) 9);
    Md4Hasher.Round2(ref b, c, d, a, this.block[12], (byte) 13);
    Md4Hasher.Round2(ref a, b, c, d, this.block[1], (byte) 3);
    Md4Hasher.Round2(ref d, a, b, c, this.block[5], (byte) 5);
    Md4Hasher.Round2(ref c, d, a, b, this.block[9], (byte) 9);
    Md4Hasher.Round2(ref b, c, d, a, this.block[13], (byte) 13);
    Md4Hasher.Round2(ref a, b, c, d, this.block[2], (byte) 3);
    Md4Hasher.Round2(ref d, a, b, c, this.block[6], (byte) 5);
    Md4Hasher.Round2(ref c, d, a, b, this.block[10], (byte) 9);
    Md4Hasher.Round2(ref b, c, d, a, this.block[14], (byte) 13);
    Md4Hasher.Round2(ref a, b, c, d, this.block[3], (byte) 3);
    Md4Hasher.Round2(ref d, a, b, c, this.block[7], (byte) 5);
    Md4Hasher.Round2(ref c, d, a, b, this.block[11], (byte) 9);
    Md4Hasher.Round2(ref b, c, d, a, this.block[15], (byte) 13);
    Md4Hasher.Round3(ref a, b, c, d, this.block[0], (byte) 3);
    Md4Hasher.Round3(ref d, a, b, c, this.block[8], (byte) 9);
    Md4Hasher.Round3(ref c, d, a, b, this.block[4], (byte) 11);
    Md4Hasher.Round3(ref b, c, d, a, this.block[12], (byte) 15);
    Md4Hasher.Round3(ref a, b, c, d, this.block[2], (byte) 3);
    Md4Hasher.Round3(ref d, a, b, c, this.block[10], (byte) 9);
    Md4Hasher.Round3(ref c, d, a, b, this.block[6], (byte) 11);
    Md4Hasher.Round3(ref b, c, d, a, this.block[14], (byte) 15);
    Md4Hasher.Round3(ref a, b, c, d, this.block[1], (byte) 3);
    Md4Hasher.Round3(ref d, a, b, c, this.block[9], (byte) 9);
    Md4Hasher.Round3(ref c, d, a, b, this.block[5], (byte) 11);
    Md4Hasher.Round3(ref b, c, d, a, this.block[13], (byte) 15);
    Md4Hasher.Round3(ref a, b, c, d, this.block[3], (byte) 3);
    Md4Hasher.Round3(ref d, a, b, c, this.block[11], (byte) 9);
    Md4Hasher.Round3(ref c, d, a, b, this.block[7], (byte) 11);
    Md4Hasher.Round3(ref b, c, d, a, this.block[15], (byte) 15);
    // Adds the block result onto the previous chaining words instead of replacing them.
    words[0] += a;
    words[1] += b;
    words[2] += c;
    words[3] += d;
  }
}
