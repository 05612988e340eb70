/// <summary>
/// Computes a running Adler-32 checksum: the low 16 bits of sum hold A (the byte total) and the
/// high 16 bits hold B (the total of successive A values), both kept modulo 65521. Because Update
/// resumes from a previous sum, data can be fed in pieces.
/// </summary>
internal sealed class Adler32Checksum
{
	private static int modulus = 65521;

	/// <summary>
	/// Sums are reduced only after at most this many bytes, not after every byte.
	/// </summary>
	private static int maxBlock = 5552;

	internal static long Update(long sum, byte[] buf, int index, int len)
	{
		if (buf == null)
		{
			// 1 is the Adler-32 starting value, so a null buffer yields a fresh checksum.
			return 1L;
		}

		long num = sum & 0xFFFF;
		long num2 = (sum >> 16) & 0xFFFF;
		while (len > 0)
		{
			int num3 = ((len < maxBlock) ? len : maxBlock);
			len -= num3;
			while (num3 >= 16)
			{
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num += buf[index++] & 0xFF;
				num2 += num;
				num3 -= 16;
			}

			if (num3 != 0)
			{
				do
				{
					num += buf[index++] & 0xFF;
					num2 += num;
				}
				while (--num3 != 0);
			}

			num %= modulus;
			num2 %= modulus;
		}

		// Example: from sum 1, the single byte 97 gives A=98 and B=98, so the result is
		// (98<<16)|98.
		return (num2 << 16) | num;
	}
}
