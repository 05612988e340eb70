/// <summary>
/// Computes the Adler-32 checksum over a slice of a byte array, continuing from an earlier checksum
/// so that a stream can be hashed in pieces; the low 16 bits of the result hold the byte sum and
/// the high 16 bits hold the running sum of sums.
/// </summary>
internal sealed class Adler32Checksum {

  /// <summary>
  /// Largest prime below 65536, the Adler-32 base.
  /// </summary>
  private static int modulus = 65521;

  private static int maxBlock = 5552;

  #region 構築

  public Adler32Checksum() {
  }

  #endregion

  /// <summary>
  /// A null buf returns 1, the Adler-32 starting value; starting from 1 with the single byte 0x61
  /// gives s1 = 98, s2 = 98 and a result of 0x00620062.
  /// </summary>
  internal static long UpdateAdler32(long adler, byte[] buf, int index, int len) {
    if (buf == null) {
      return 1L;
    }

    long s1 = adler & 0xffff;
    long s2 = (adler >> 16) & 0xffff;
    int n;

    while (len > 0) {
      n = len < maxBlock ? len : maxBlock;
      len -= n;
      while (n >= 16) {
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;
        s1 += buf[index++] & 0xff;
        s2 += s1;

        n -= 16;
      }
      if (n != 0)
        do {
          s1 += buf[index++] & 0xff;
          s2 += s1;
        } while (--n != 0);

      s1 %= modulus;
      s2 %= modulus;
    }
    return ((s2 << 16) | s1);
  }
}
