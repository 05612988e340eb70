using System.Security.Cryptography;
using DraneZo;

internal sealed class DigestComputer
{
	internal readonly string HashAlgorithmUsedName;

	internal readonly string DigestName;

	internal readonly HashAlgorithm HashAlgorithmUsed;

	internal readonly DigestHashAlgorithm DigestAlgorithm;

	internal DigestComputer(HashAlgorithm hashAlgorithmUsed, string hashAlgorithmUsedName, string digestHashAlgorithm)
	{
		HashAlgorithmUsedName = hashAlgorithmUsedName;
		DigestName = digestHashAlgorithm;
		HashAlgorithmUsed = hashAlgorithmUsed;
		// The name is mapped once here, so a failure to map it surfaces in the constructor rather
		// than in ComputeDigest.
		DigestAlgorithm = DigestMapper.FromName(digestHashAlgorithm);
	}

	internal byte[] ComputeDigest(byte[] data)
	{
		return HashAlgorithmUsed.ComputeHash(data);
	}
}
