/*
 * Raises a fixed base to integer powers by square-and-multiply, caching base^(2^i) in powers so
 * that later calls reuse earlier squarings. SetBase must be called before Multiply.
 */
using System;
using System.Collections.Generic;

internal sealed class FixedBasePrecomputation : IByteSink
{
	private IList<StateCodec.KeyState> powers;

	public FixedBasePrecomputation()
	{
	}

	public void SetBase(byte[] data)
	{
		StateCodec.LoadElement(data, out var element);
		if (powers != null)
		{
			// Setting the same base again keeps the cache, while a different base starts a new
			// list.
			if (element.Equals(powers[0]))
			{
				return;
			}
		}
		powers = new List<StateCodec.KeyState>(8);
		powers.Add(element);
	}

	public void Multiply(long power, byte[] output)
	{
		StateCodec.SetOneElement(out var result);
		// Bit i of power selects powers[i]; power 5 (binary 101) multiplies base^1 by base^4, and
		// a power of zero or less leaves the one element.
		for (int i = 0; power > 0; power >>= 1)
		{
			if ((power & 1L) != 0L)
			{
				EnsurePowers(i);
				StateCodec.KeyState factor = powers[i];
				StateCodec.MultiplyElements(ref result, ref factor);
			}
			i++;
		}
		StateCodec.StoreElement(ref result, output);
	}

	private void EnsurePowers(int bit)
	{
		int count = powers.Count;
		if (count <= bit)
		{
			StateCodec.KeyState element = powers[count - 1];
			int next;
			do
			{
				StateCodec.SquareElement(ref element);
				powers.Add(element);
				next = count + 1;
				count = next;
			}
			while (next <= bit);
		}
	}
}
