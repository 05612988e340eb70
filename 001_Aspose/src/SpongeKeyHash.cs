/*
 * XORs input into atxe 32 bytes at a time and permutes it with atxg after each full block. The
 * constructor absorbs the key, squeezes 640 bytes and splits them into ten rows of atxd and atxc.
 */
using System;


internal sealed class SpongeKeyHash : BlockHashBase
{
	public SpongeKeyHash(byte[] key)
	{
		byte[] output = new byte[640];
		BlockUpdate(key, 0, key.Length);
		DoFinal(output, 0, output.Length);
		atxc = new ulong[10][];
		atxd = new uint[10][];
		for (int i = 0; i < 10; i++)
		{
			atxc[i] = new ulong[8];
			atxd[i] = new uint[8];
			// Row 3, for example, loads atxd from byte 96 and atxc from byte 192 of the output.
			BlockHashBase.atxg(atxd[i], output, i << 5);
			BlockHashBase.atxg(atxc[i], output, i << 6);
		}
	}

	public string GetAlgorithmName()
	{
		return StringTable.xjd(-301625532);
	}

	public void Update(byte input)
	{
		atxe[atxf++] ^= input;
		if (atxf == 32)
		{
			atxg(atxe);
			atxf = 0;
		}
	}

	public void BlockUpdate(byte[] input, int offset, int length)
	{
		int position = offset;
		for (int blocks = (length + atxf) / 32; blocks > 0; blocks--)
		{
			for (; atxf < 32; atxf++)
			{
				atxe[atxf] ^= input[position++];
			}
			atxg(atxe);
			atxf = 0;
		}
		while (position < offset + length)
		{
			atxe[atxf++] ^= input[position++];
		}
	}

	public int DoFinal(byte[] output, int offset, int length)
	{
		int result = length;
		// XORs 31 at the current position and 128 into byte 31 before squeezing; a trailing
		// partial block gets one more atxg call.
		atxe[atxf] ^= 31;
		atxe[31] ^= 128;
		while (length >= 32)
		{
			atxg(atxe);
			Array.Copy(atxe, 0, output, offset, 32);
			offset += 32;
			length -= 32;
		}
		if (length > 0)
		{
			atxg(atxe);
			Array.Copy(atxe, 0, output, offset, length);
		}
		atxg();
		return result;
	}
}
