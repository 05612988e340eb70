/*
 * Hashes data with the implementation picked by the xym value: crzf uses ptu.echi, crzg uses
 * fwr.ComputeHash, and any other value throws ArgumentException.
 */
using System;
using System.Security.Cryptography;

internal sealed class HashSelector
{
	internal static byte[] ComputeHash(xym algorithm, byte[] data)
	{
		switch (algorithm)
		{
		case xym.crzf:
		{
			ptu digest = new ptu();
			return digest.echi(data);
		}
		case xym.crzg:
		{
			fwr hasher = new fwr();
			return hasher.ComputeHash(data);
		}
		default:
			throw new ArgumentException(StringTable2.ezih(936899935));
		}
	}
}
