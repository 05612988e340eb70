/*
 * Provides a static factory that returns a new instance typed as HashAlgorithm; the hashing itself
 * is inherited from SizedHashAlgorithm.
 */
using System.Security.Cryptography;

internal sealed class CustomHashAlgorithm : SizedHashAlgorithm
{
	internal static HashAlgorithm Create()
	{
		return new CustomHashAlgorithm();
	}
}
