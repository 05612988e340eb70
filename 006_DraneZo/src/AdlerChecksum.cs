/// <summary>
/// Computes the Adler-32 checksum of a byte range, continuing from a previous checksum value so
/// that data can be fed in pieces.
/// </summary>
internal sealed class AdlerChecksum
{
  /// <summary>
  /// Modulus for both running sums.
  /// </summary>
  private static int Base = 65521;
  /// <summary>
  /// Largest number of bytes summed before both sums are reduced modulo Base.
  /// </summary>
  private static int NMax = 5552;

  internal static long UpdateAdler32(
    long adler,
    byte[] buf,
    int index,
    int len)
  {
    // A null buffer yields 1, the Adler-32 starting value.
    if (buf == null)
      return 1;
    // Low 16 bits hold the byte sum and high 16 bits hold the sum of sums; for example, starting
    // at 1 and adding byte 97 gives 98 and 98.
    long num1 = adler & (long) ushort.MaxValue;
    long num2 = adler >> 16 & (long) ushort.MaxValue;
    while (len > 0)
    {
      int num3 = len < AdlerChecksum.NMax ? len : AdlerChecksum.NMax;
      for (len -= num3; num3 >= 16; num3 -= 16)
      {
        for (int i = 0; i < 16; i++)
        {
          num1 += (long) ((int) buf[index++] & (int) byte.MaxValue);
          num2 += num1;
        }
      }
      for (; num3 > 0; --num3)
      {
        num1 += (long) ((int) buf[index++] & (int) byte.MaxValue);
        num2 += num1;
      }
      num1 %= (long) AdlerChecksum.Base;
      num2 %= (long) AdlerChecksum.Base;
    }
    return num2 << 16 | num1;
  }
}
