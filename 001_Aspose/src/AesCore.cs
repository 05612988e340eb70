/*
 * Enciphers a string of digits in a given radix into another string of the same length, using a
 * Feistel network whose round values come from a block cipher with 16-byte blocks. Each entry
 * point first validates the cipher, radix, digits and length, then splits the input into two
 * halves. It hands them to one of four round loops: two ten-round loops that use a 16-byte header
 * plus the caller's tweak, and two eight-round loops that use an 8-byte tweak, where a 7-byte
 * tweak is first widened by ExpandTweak. Each round turns one half into a number with ToNumber and
 * combines it with a cipher-derived round value against one of the two CalculateModuli entries. It
 * then writes the result back with ToDigits into the other half's array.
 */
using System;
using Org.BouncyCastle.Math;

internal static class AesCore
{
  public static readonly string DefaultAlphabet;
  public static readonly string AlternateAlphabet;
  /// <summary>
  /// Cipher block length in bytes. ValidateCipher rejects any cipher whose Count() differs, and the
  /// header, the PRF chaining and the tweaked-round block are all sized by it.
  /// </summary>
  private static readonly int BlockSize;
  /// <summary>
  /// Upper bound used by ValidateLength. The maximum digit count is twice the number of radix
  /// digits that fit below this value.
  /// </summary>
  private static readonly double LengthLimit;

  /// <summary>
  /// Splits the n digits so the first u = n / 2 go left and the remaining v go right; for example n
  /// = 7 gives u = 3 and v = 4. It then runs the descending ten-round loop. Passing true skips the
  /// maximum-length check.
  /// </summary>
  internal static byte[] EncryptBytes(BlockCipher2 cipher, int radix, byte[] tweak, byte[] input, int offset, int length)
  {
    AesCore.ValidateArguments(cipher, true, radix, input, offset, length);
    int n = length;
    int u = n / 2;
    int v = n - u;
    ushort[] left = AesCore.ToUshortArray(input, offset, u);
    ushort[] right = AesCore.ToUshortArray(input, offset + u, v);
    return AesCore.ToByteArray(AesCore.RunRoundsDescending(cipher, radix, tweak, n, u, v, left, right));
  }

  /// <summary>
  /// Same split and loop as EncryptBytes, but on ushort digits, so radix may go up to 65536. The
  /// halves are copied out, so the caller's array is not modified.
  /// </summary>
  internal static ushort[] EncryptUshorts(BlockCipher2 cipher, int radix, byte[] tweak, ushort[] input, int offset, int length)
  {
    AesCore.ValidateArguments(cipher, true, radix, input, offset, length);
    int n = length;
    int u = n / 2;
    int v = n - u;
    ushort[] left = new ushort[u];
    ushort[] right = new ushort[v];
    Array.Copy((Array) input, offset, (Array) left, 0, u);
    Array.Copy((Array) input, offset + u, (Array) right, 0, v);
    return AesCore.RunRoundsDescending(cipher, radix, tweak, n, u, v, left, right);
  }

  /// <summary>
  /// Walks rounds 9 down to 0. Each round derives a value from the left half, applies it to the
  /// right half with cjlp and cjlc, then swaps the halves. Paired with RunRoundsAscending, which
  /// uses cjky in the same place and feeds the right half to the round function instead.
  /// </summary>
  private static ushort[] RunRoundsDescending(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    int n,
    int u,
    int v,
    ushort[] left,
    ushort[] right)
  {
    int tweakLength = tweak.Length;
    int byteLength = AesCore.CalculateByteLength(radix, v);
    // Rounds byteLength + 4 up to a multiple of 4, because + binds tighter than &. For example,
    // byteLength 5 gives 12 & -4 = 12, and byteLength 8 gives 15 & -4 = 12.
    int paddedLength = byteLength + 7 & -4;
    byte[] header = AesCore.BuildHeader(radix, (byte) u, n, tweakLength);
    BigInteger bigRadix = BigInteger.cjla(radix);
    BigInteger[] moduli = AesCore.CalculateModuli(bigRadix, u, v);
    int partLength = u;
    // The round number is also written into each round block by CalculateRoundValue, so the loop
    // direction decides which block is used in which step.
    for (int round = 9; round >= 0; --round)
    {
      BigInteger roundValue = AesCore.CalculateRoundValue(cipher, bigRadix, tweak, byteLength, paddedLength, round, header, left);
      // Tracks the length of the half being rewritten. Starting from u, round 9 writes v digits
      // into the old right array (length v), and round 8 writes u digits, so each count matches
      // the array it reuses.
      partLength = n - partLength;
      // Odd rounds use moduli[1] (tied to v) and even rounds use moduli[0] (tied to u), matching
      // the partLength alternation above.
      BigInteger modulus = moduli[round & 1];
      BigInteger number = AesCore.ToNumber(bigRadix, right).cjlp(roundValue).cjlc(modulus);
      // The array that is about to be overwritten is recycled as the new left half, so no
      // allocation is needed per round.
      ushort[] swap = right;
      right = left;
      left = swap;
      AesCore.ToDigits(bigRadix, number, partLength, swap, 0);
    }
    return ArrayCopier.acro(left, right);
  }

  /// <summary>
  /// Requires an exact 8-byte tweak and enforces the maximum length, then runs the descending
  /// eight-round loop.
  /// </summary>
  internal static byte[] DecryptBytes(BlockCipher2 cipher, int radix, byte[] tweak, byte[] input, int offset, int length)
  {
    AesCore.ValidateArguments(cipher, false, radix, input, offset, length);
    if (tweak.Length != 8)
      throw new ArgumentException();
    return AesCore.ProcessBytesDescending(cipher, radix, tweak, input, offset, length);
  }

  /// <summary>
  /// Accepts only a 7-byte tweak, widens it to 8 bytes with ExpandTweak, then runs the same
  /// descending eight-round loop as DecryptBytes.
  /// </summary>
  internal static byte[] DecryptBytesShortTweak(BlockCipher2 cipher, int radix, byte[] tweak, byte[] input, int offset, int length)
  {
    AesCore.ValidateArguments(cipher, false, radix, input, offset, length);
    if (tweak.Length != 7)
      throw new ArgumentException(StringTable.xjd(-301793946));
    byte[] key = AesCore.ExpandTweak(tweak);
    return AesCore.ProcessBytesDescending(cipher, radix, key, input, offset, length);
  }

  internal static ushort[] DecryptUshortsShortTweak(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    ushort[] input,
    int offset,
    int length)
  {
    AesCore.ValidateArguments(cipher, false, radix, input, offset, length);
    if (tweak.Length != 7)
      throw new ArgumentException(StringTable.xjd(-301793946));
    byte[] key = AesCore.ExpandTweak(tweak);
    return AesCore.ProcessUshortsDescending(cipher, radix, key, input, offset, length);
  }

  /// <summary>
  /// Same split as EncryptBytes but runs the ascending ten-round loop.
  /// </summary>
  internal static byte[] EncryptBytesAlternate(BlockCipher2 cipher, int radix, byte[] tweak, byte[] input, int offset, int length)
  {
    AesCore.ValidateArguments(cipher, true, radix, input, offset, length);
    int n = length;
    int u = n / 2;
    int v = n - u;
    ushort[] left = AesCore.ToUshortArray(input, offset, u);
    ushort[] right = AesCore.ToUshortArray(input, offset + u, v);
    return AesCore.ToByteArray(AesCore.RunRoundsAscending(cipher, radix, tweak, n, u, v, left, right));
  }

  internal static ushort[] EncryptUshortsAlternate(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    ushort[] input,
    int offset,
    int length)
  {
    AesCore.ValidateArguments(cipher, true, radix, input, offset, length);
    int n = length;
    int u = n / 2;
    int v = n - u;
    ushort[] left = new ushort[u];
    ushort[] right = new ushort[v];
    Array.Copy((Array) input, offset, (Array) left, 0, u);
    Array.Copy((Array) input, offset + u, (Array) right, 0, v);
    return AesCore.RunRoundsAscending(cipher, radix, tweak, n, u, v, left, right);
  }

  /// <summary>
  /// Mirror of RunRoundsDescending. Rounds go 0 to 9, the round value comes from the right half,
  /// and the left half is updated through cjky. With n = 7 (u = 3, v = 4), round 0 rewrites the
  /// 3-digit left array and round 1 rewrites a 4-digit one.
  /// </summary>
  private static ushort[] RunRoundsAscending(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    int n,
    int u,
    int v,
    ushort[] left,
    ushort[] right)
  {
    int tweakLength = tweak.Length;
    int byteLength = AesCore.CalculateByteLength(radix, v);
    int paddedLength = byteLength + 7 & -4;
    byte[] header = AesCore.BuildHeader(radix, (byte) u, n, tweakLength);
    BigInteger bigRadix = BigInteger.cjla(radix);
    BigInteger[] moduli = AesCore.CalculateModuli(bigRadix, u, v);
    int partLength = v;
    for (int round = 0; round < 10; ++round)
    {
      BigInteger roundValue = AesCore.CalculateRoundValue(cipher, bigRadix, tweak, byteLength, paddedLength, round, header, right);
      partLength = n - partLength;
      BigInteger modulus = moduli[round & 1];
      BigInteger number = AesCore.ToNumber(bigRadix, left).cjky(roundValue).cjlc(modulus);
      ushort[] swap = left;
      left = right;
      right = swap;
      AesCore.ToDigits(bigRadix, number, partLength, swap, 0);
    }
    return ArrayCopier.acro(left, right);
  }

  /// <summary>
  /// The 8-byte-tweak entry into the ascending eight-round loop. DecryptBytesAlternate reaches this
  /// after widening its 7-byte tweak.
  /// </summary>
  internal static byte[] DecryptBytesFullTweak(BlockCipher2 cipher, int radix, byte[] tweak, byte[] input, int offset, int length)
  {
    AesCore.ValidateArguments(cipher, false, radix, input, offset, length);
    if (tweak.Length != 8)
      throw new ArgumentException();
    return AesCore.ProcessBytesAscending(cipher, radix, tweak, input, offset, length);
  }

  internal static ushort[] DecryptUshortsFullTweak(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    ushort[] input,
    int offset,
    int length)
  {
    AesCore.ValidateArguments(cipher, false, radix, input, offset, length);
    if (tweak.Length != 8)
      throw new ArgumentException();
    return AesCore.ProcessUshortsAscending(cipher, radix, tweak, input, offset, length);
  }

  /// <summary>
  /// Validates, widens the 7-byte tweak, then calls DecryptUshortsFullTweak, which validates the
  /// same arguments again and checks the widened tweak is 8 bytes.
  /// </summary>
  internal static ushort[] DecryptUshortsAlternate(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    ushort[] input,
    int offset,
    int length)
  {
    AesCore.ValidateArguments(cipher, false, radix, input, offset, length);
    if (tweak.Length != 7)
      throw new ArgumentException(StringTable.xjd(-301793946));
    byte[] key = AesCore.ExpandTweak(tweak);
    return AesCore.DecryptUshortsFullTweak(cipher, radix, key, input, offset, length);
  }

  internal static byte[] DecryptBytesAlternate(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    byte[] input,
    int offset,
    int length)
  {
    AesCore.ValidateArguments(cipher, false, radix, input, offset, length);
    if (tweak.Length != 7)
      throw new ArgumentException(StringTable.xjd(-301793946));
    byte[] key = AesCore.ExpandTweak(tweak);
    return AesCore.DecryptBytesFullTweak(cipher, radix, key, input, offset, length);
  }

  /// <summary>
  /// Splits radix into 2^shift times an odd part. The power-of-two share contributes exactly shift
  /// bits per digit, the odd share adds a count from cjll and cjlc, and the total is rounded up to
  /// whole bytes. For example, radix 16 and length 4 give shift 4, 16 bits, 2 bytes.
  /// </summary>
  private static int CalculateByteLength(int radix, int length)
  {
    int shift = BitOperations.TrailingZeroCount(radix);
    int bits = shift * length;
    int oddPart = radix >> shift;
    if (oddPart != 1)
      bits += BigInteger.cjla(oddPart).cjll(length).cjlc();
    return (bits + 7) / 8;
  }

  /// <summary>
  /// Entry 0 comes from radix.cjll(u). Entry 1 equals it when the halves have equal length (n
  /// even), otherwise it is entry 0 passed through cjln with the radix.
  /// </summary>
  private static BigInteger[] CalculateModuli(BigInteger radix, int u, int v)
  {
    BigInteger[] bigIntegerArray = new BigInteger[2]
    {
      radix.cjll(u),
      null
    };
    bigIntegerArray[1] = bigIntegerArray[0];
    if (v != u)
      bigIntegerArray[1] = bigIntegerArray[1].cjln(radix);
    return bigIntegerArray;
  }

  /// <summary>
  /// Fixed 16-byte header. Bytes 0 to 3 are constants, bytes 4 and 5 are the radix high and low
  /// bytes, byte 6 is the round count 10, byte 7 is u, bytes 8 to 11 are n, and bytes 12 to 15 are
  /// the tweak length.
  /// </summary>
  private static byte[] BuildHeader(int radix, byte u, int n, int tweakLength)
  {
    byte[] numArray = new byte[AesCore.BlockSize];
    numArray[0] = (byte) 1;
    numArray[1] = (byte) 2;
    numArray[2] = (byte) 1;
    numArray[3] = (byte) 0;
    numArray[4] = (byte) (radix >> 8);
    numArray[5] = (byte) radix;
    numArray[6] = (byte) 10;
    numArray[7] = u;
    ByteConverter2.bujl((uint) n, numArray, 8);
    ByteConverter2.bujl((uint) tweakLength, numArray, 12);
    return numArray;
  }

  /// <summary>
  /// Keeps bytes 0 to 2 and 4 to 6 in place. The high nibble of byte 3 stays in byte 3, and its low
  /// nibble moves to the high nibble of byte 7. For example, tweak[3] = 0xAB yields 0xA0 and 0xB0.
  /// </summary>
  private static byte[] ExpandTweak(byte[] tweak)
  {
    return new byte[8]
    {
      tweak[0],
      tweak[1],
      tweak[2],
      (byte) ((uint) tweak[3] & 240U),
      tweak[4],
      tweak[5],
      tweak[6],
      (byte) ((uint) tweak[3] << 4)
    };
  }

  private static BigInteger CalculateRoundValue(
    BlockCipher2 cipher,
    BigInteger radix,
    byte[] tweak,
    int byteLength,
    int paddedLength,
    int round,
    byte[] header,
    ushort[] digits)
  {
    int tweakLength = tweak.Length;
    // Chooses the zero padding so tweak, padding, round byte and number bytes total a multiple of
    // 16. For example, tweak 8 and byteLength 5 give -(14) & 15 = 2, for a 16-byte block.
    int padding = -(tweakLength + byteLength + 1) & 15;
    byte[] block = new byte[tweakLength + padding + 1 + byteLength];
    Array.Copy((Array) tweak, 0, (Array) block, 0, tweakLength);
    block[tweakLength + padding] = (byte) round;
    // The number for this half fills the last byteLength bytes, and the round byte sits just
    // before the padding ends.
    BigIntegerGenerator.ToBytesInto(AesCore.ToNumber(radix, digits), block, block.Length - byteLength, byteLength);
    byte[] mac = AesCore.ComputePrf(cipher, ArrayCopier.acrt(header, block));
    byte[] result = mac;
    // When more than one block of output is needed, block 0 is the MAC itself. Each further block
    // x is the MAC with its last word replaced by lastWord ^ x, then enciphered. For example,
    // paddedLength 20 gives two blocks, and only the first 20 bytes are read as an unsigned
    // big-endian number.
    if (paddedLength > AesCore.BlockSize)
    {
      int blockCount = (paddedLength + AesCore.BlockSize - 1) / AesCore.BlockSize;
      result = new byte[blockCount * AesCore.BlockSize];
      uint lastWord = ByteConverter2.bujm(mac, AesCore.BlockSize - 4);
      Array.Copy((Array) mac, 0, (Array) result, 0, AesCore.BlockSize);
      for (uint x = 1; (long) x < (long) blockCount; ++x)
      {
        int position = (int) ((long) x * (long) AesCore.BlockSize);
        Array.Copy((Array) mac, 0, (Array) result, position, AesCore.BlockSize - 4);
        ByteConverter2.bujl(lastWord ^ x, result, position + AesCore.BlockSize - 4);
        cipher.ProcessBlock(result, position, result, position);
      }
    }
    return new BigInteger(1, result, 0, paddedLength);
  }

  /// <summary>
  /// Builds one 16-byte block: the 4-byte tweak word at tweakOffset XORed with the round, then 12
  /// bytes of the half's number. It reverses the whole block, enciphers it, and reads it back with
  /// the bigEndian flag set to false.
  /// </summary>
  private static BigInteger CalculateTweakedRoundValue(
    BlockCipher2 cipher,
    BigInteger radix,
    byte[] tweak,
    int tweakOffset,
    uint round,
    ushort[] digits)
  {
    byte[] data = new byte[AesCore.BlockSize];
    ByteConverter2.bujl(ByteConverter2.bujm(tweak, tweakOffset) ^ round, data, 0);
    BigIntegerGenerator.ToBytesInto(AesCore.ToNumber(radix, digits), data, 4, AesCore.BlockSize - 4);
    Array.Reverse((Array) data);
    cipher.ProcessBlock(data, 0, data, 0);
    return new BigInteger(1, data, false);
  }

  /// <summary>
  /// ushort digits allow a radix up to 65536. The byte overload below caps it at 256 so each digit
  /// fits in a byte.
  /// </summary>
  private static void ValidateArguments(BlockCipher2 cipher, bool skipMaxLength, int radix, ushort[] input, int offset, int length)
  {
    AesCore.ValidateCipher(cipher);
    if (radix < 2 || radix > 65536)
      throw new ArgumentException();
    AesCore.ValidateData(skipMaxLength, radix, input, offset, length);
  }

  private static void ValidateArguments(BlockCipher2 cipher, bool skipMaxLength, int radix, byte[] input, int offset, int length)
  {
    AesCore.ValidateCipher(cipher);
    if (radix < 2 || radix > 256)
      throw new ArgumentException();
    AesCore.ValidateData(skipMaxLength, radix, input, offset, length);
  }

  private static void ValidateCipher(BlockCipher2 cipher)
  {
    // The round functions assume 16-byte blocks, so any other block size is refused up front.
    if ((long) AesCore.BlockSize != (long) cipher.Count())
      throw new ArgumentException();
  }

  private static void ValidateData(bool skipMaxLength, int radix, ushort[] input, int offset, int length)
  {
    AesCore.ValidateLength(skipMaxLength, radix, length);
    for (int index = 0; index < length; ++index)
    {
      if (((int) input[offset + index] & (int) ushort.MaxValue) >= radix)
        throw new ArgumentException(StringTable.xjd(-301793984));
    }
  }

  private static void ValidateData(bool skipMaxLength, int radix, byte[] input, int offset, int length)
  {
    AesCore.ValidateLength(skipMaxLength, radix, length);
    for (int index = 0; index < length; ++index)
    {
      if (((int) input[offset + index] & (int) byte.MaxValue) >= radix)
        throw new ArgumentException(StringTable.xjd(-301793984));
    }
  }

  private static void ValidateLength(bool skipMaxLength, int radix, int length)
  {
    // Needs at least two digits and at least a million possible values. For example, radix 10
    // accepts length 6 but rejects length 5.
    if (length < 2 || Math.Pow((double) radix, (double) length) < 1000000.0)
      throw new ArgumentException(StringTable.xjd(-301799708));
    if (!skipMaxLength)
    {
      // Twice the floor of log base radix of 2^96. For example, radix 10 gives 2 * 28 = 56 and
      // radix 2 gives 192.
      int num = 2 * (int) Math.Floor(Math.Log(AesCore.LengthLimit) / Math.Log((double) radix));
      if (length > num)
        throw new ArgumentException(StringTable.xjd(-301796698) + num.ToString());
    }
  }

  /// <summary>
  /// Unlike the ten-round entry points, this split puts the larger half (v digits) first, so with n
  /// = 7 the left half holds 4 digits and the right half 3.
  /// </summary>
  private static byte[] ProcessBytesDescending(BlockCipher2 cipher, int radix, byte[] tweak, byte[] input, int offset, int length)
  {
    byte[] key = tweak;
    int n = length;
    int u = n / 2;
    int v = n - u;
    ushort[] left = AesCore.ToUshortArray(input, offset, v);
    ushort[] right = AesCore.ToUshortArray(input, offset + v, u);
    return AesCore.ToByteArray(AesCore.RunTweakedRoundsDescending(cipher, radix, key, n, u, v, left, right));
  }

  private static ushort[] ProcessUshortsDescending(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    ushort[] input,
    int offset,
    int length)
  {
    byte[] key = tweak;
    int n = length;
    int u = n / 2;
    int v = n - u;
    ushort[] left = new ushort[v];
    ushort[] right = new ushort[u];
    Array.Copy((Array) input, offset, (Array) left, 0, v);
    Array.Copy((Array) input, offset + v, (Array) right, 0, u);
    return AesCore.RunTweakedRoundsDescending(cipher, radix, key, n, u, v, left, right);
  }

  /// <summary>
  /// Eight rounds from 7 down to 0. Even rounds take tweak bytes 4 to 7 and moduli[1], odd rounds
  /// take bytes 0 to 3 and moduli[0]. Starting from partLength v, round 7 writes u digits into the
  /// old right array, which has length u.
  /// </summary>
  private static ushort[] RunTweakedRoundsDescending(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    int n,
    int u,
    int v,
    ushort[] left,
    ushort[] right)
  {
    BigInteger bigRadix = BigInteger.cjla(radix);
    BigInteger[] moduli = AesCore.CalculateModuli(bigRadix, u, v);
    int partLength = v;
    // Both halves are digit-reversed before the rounds and restored afterwards, so ToNumber and
    // ToDigits work on the reversed order inside the loop.
    Array.Reverse((Array) left);
    Array.Reverse((Array) right);
    for (int round = 7; round >= 0; --round)
    {
      partLength = n - partLength;
      BigInteger modulus = moduli[1 - (round & 1)];
      int tweakOffset = 4 - (round & 1) * 4;
      BigInteger roundValue = AesCore.CalculateTweakedRoundValue(cipher, bigRadix, tweak, tweakOffset, (uint) round, left);
      BigInteger number = AesCore.ToNumber(bigRadix, right).cjlp(roundValue).cjlc(modulus);
      ushort[] swap = right;
      right = left;
      left = swap;
      AesCore.ToDigits(bigRadix, number, partLength, swap, 0);
    }
    Array.Reverse((Array) left);
    Array.Reverse((Array) right);
    return ArrayCopier.acro(left, right);
  }

  private static byte[] ProcessBytesAscending(BlockCipher2 cipher, int radix, byte[] tweak, byte[] input, int offset, int length)
  {
    byte[] key = tweak;
    int n = length;
    int u = n / 2;
    int v = n - u;
    ushort[] left = AesCore.ToUshortArray(input, offset, v);
    ushort[] right = AesCore.ToUshortArray(input, offset + v, u);
    return AesCore.ToByteArray(AesCore.RunTweakedRoundsAscending(cipher, radix, key, n, u, v, left, right));
  }

  private static ushort[] ProcessUshortsAscending(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    ushort[] input,
    int offset,
    int length)
  {
    byte[] key = tweak;
    int n = length;
    int u = n / 2;
    int v = n - u;
    ushort[] left = new ushort[v];
    ushort[] right = new ushort[u];
    Array.Copy((Array) input, offset, (Array) left, 0, v);
    Array.Copy((Array) input, offset + v, (Array) right, 0, u);
    return AesCore.RunTweakedRoundsAscending(cipher, radix, key, n, u, v, left, right);
  }

  /// <summary>
  /// Ascending counterpart of RunTweakedRoundsDescending. Round 0 writes v digits into the old left
  /// array (length v) using moduli[1] and tweak offset 4. The round value comes from the right half
  /// and is applied to the left half through cjky.
  /// </summary>
  private static ushort[] RunTweakedRoundsAscending(
    BlockCipher2 cipher,
    int radix,
    byte[] tweak,
    int n,
    int u,
    int v,
    ushort[] left,
    ushort[] right)
  {
    BigInteger bigRadix = BigInteger.cjla(radix);
    BigInteger[] moduli = AesCore.CalculateModuli(bigRadix, u, v);
    int partLength = u;
    Array.Reverse((Array) left);
    Array.Reverse((Array) right);
    for (uint round = 0; round < 8U; ++round)
    {
      partLength = n - partLength;
      BigInteger modulus = moduli[1 - ((int) round & 1)];
      int tweakOffset = 4 - ((int) round & 1) * 4;
      BigInteger roundValue = AesCore.CalculateTweakedRoundValue(cipher, bigRadix, tweak, tweakOffset, round, right);
      BigInteger number = AesCore.ToNumber(bigRadix, left).cjky(roundValue).cjlc(modulus);
      ushort[] swap = left;
      left = right;
      right = swap;
      AesCore.ToDigits(bigRadix, number, partLength, swap, 0);
    }
    Array.Reverse((Array) left);
    Array.Reverse((Array) right);
    return ArrayCopier.acro(left, right);
  }

  /// <summary>
  /// Folds the digits from index 0 upward, starting from cjkb, applying cjln with the radix and
  /// then cjky with each digit. Index 0 is therefore treated as the leading position.
  /// </summary>
  private static BigInteger ToNumber(BigInteger radix, ushort[] digits)
  {
    BigInteger value = BigInteger.cjkb;
    for (int index = 0; index < digits.Length; ++index)
      value = value.cjln(radix).cjky(BigInteger.cjla(digits[index] & (int) ushort.MaxValue));
    return value;
  }

  /// <summary>
  /// Input must be whole 16-byte blocks, otherwise it throws. dst starts at zero, each block is
  /// merged into it by BlockCrypto.bxfo, and then it is enciphered in place. The final dst is the
  /// result.
  /// </summary>
  private static byte[] ComputePrf(BlockCipher2 cipher, byte[] data)
  {
    if (data.Length % AesCore.BlockSize != 0)
      throw new ArgumentException();
    int blockCount = data.Length / AesCore.BlockSize;
    byte[] dst = new byte[AesCore.BlockSize];
    for (int index = 0; index < blockCount; ++index)
    {
      BlockCrypto.bxfo(AesCore.BlockSize, data, index * AesCore.BlockSize, dst, 0);
      cipher.ProcessBlock(dst, 0, dst, 0);
    }
    return dst;
  }

  /// <summary>
  /// Fills output from its last slot back toward offset, taking element 1 of each cjlf step as the
  /// digit and carrying element 0 forward. It throws if the value is negative or not fully consumed
  /// after count digits.
  /// </summary>
  private static void ToDigits(
    BigInteger radix,
    BigInteger value,
    int count,
    ushort[] output,
    int offset)
  {
    if (value.cjlm() < 0)
      throw new ArgumentException();
    for (int index = 1; index <= count; ++index)
    {
      BigInteger[] bigIntegerArray = value.cjlf(radix);
      output[offset + count - index] = (ushort) bigIntegerArray[1].cjli();
      value = bigIntegerArray[0];
    }
    if (value.cjlm() != 0)
      throw new ArgumentException();
  }

  /// <summary>
  /// Keeps only the low byte of each digit. Byte paths cap the radix at 256, so validated digits
  /// fit.
  /// </summary>
  private static byte[] ToByteArray(ushort[] values)
  {
    byte[] dst = new byte[values.Length];
    for (int index = 0; index != dst.Length; ++index)
      dst[index] = (byte) values[index];
    return dst;
  }

  private static ushort[] ToUshortArray(byte[] data, int offset, int length)
  {
    ushort[] numArray = new ushort[length];
    for (int index = 0; index != numArray.Length; ++index)
      numArray[index] = (ushort) ((uint) data[offset + index] & (uint) byte.MaxValue);
    return numArray;
  }

  /// <summary>
  /// Fixes the block size at 16 bytes and the length limit at 2^96; the alphabet fields come from
  /// CipherModes lookups.
  /// </summary>
  static AesCore()
  {
    AesCore.DefaultAlphabet = CipherModes.LookupString13;
    AesCore.AlternateAlphabet = CipherModes.LookupString14;
    AesCore.BlockSize = 16;
    AesCore.LengthLimit = Math.Pow(2.0, 96.0);
  }
}
