/*
 * Hashes the data with one of two hash implementations chosen by the algorithm value; any other
 * value throws ArgumentException.
 */
using System;

internal sealed class DigestHelper
{
	internal static byte[] ComputeDigest(dkm algorithm, byte[] data)
	{
		if (algorithm == 0)
		{
			tje tje2 = new tje();
			return tje2.fcao(data);
		}
		if (algorithm == dkm.Pdf4)
		{
			lzz hash = new lzz();
			return hash.ComputeHash(data);
		}
		throw new ArgumentException(StringTable5.Lookup(-844791310));
	}
}
