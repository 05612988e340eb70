/// <summary>
/// Computes an Adler-32 running checksum. The low 16 bits hold the sum of the bytes and the high 16
/// bits hold the sum of those running sums, and both are reduced modulo 65521. Bytes are taken in
/// blocks of at most 5552 so the 32-bit sums cannot overflow before each reduction, and the inner
/// loop handles sixteen bytes per pass. A null buffer returns 1, the Adler-32 start value.
/// </summary>
internal sealed class Adler32
{
	public Adler32()
	{
	}

	private static readonly uint Base = 65521u;

	private static readonly int MaxBlock = 5552;

	public static uint UpdateChecksum(uint adler, byte[] buffer, int index, int len)
	{
		if (buffer == null)
		{
			return 1u;
		}
		uint num = adler & 0xFFFFu;
		uint num2 = (adler >> 16) & 0xFFFFu;
		while (len > 0)
		{
			int num3 = ((len < MaxBlock) ? len : MaxBlock);
			len -= num3;
			while (num3 >= 16)
			{
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num += buffer[index++];
				num2 += num;
				num3 -= 16;
			}
			if (num3 != 0)
			{
				do
				{
					num += buffer[index++];
					num2 += num;
				}
				while (--num3 != 0);
			}
			num %= Base;
			num2 %= Base;
		}
		return (num2 << 16) | num;
	}
}
