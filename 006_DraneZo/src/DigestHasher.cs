using DraneZo;
using System.Security.Cryptography;

/// <summary>
/// The digest algorithm is resolved from algorithmName once, at construction.
/// </summary>
internal sealed class DigestHasher
{
    internal readonly string name;
    internal readonly string algorithmName;
    internal readonly HashAlgorithm hashAlgorithm;
    internal readonly DigestHashAlgorithm digestAlgorithm;

    internal DigestHasher(HashAlgorithm hashAlgorithm, string name, string algorithmName)
    {
        this.name = name;
        this.algorithmName = algorithmName;
        this.hashAlgorithm = hashAlgorithm;
        digestAlgorithm = DigestAlgorithms.FromName(algorithmName);
    }

    internal byte[] ComputeDigest(byte[] data)
    {
        // Uses the stored HashAlgorithm instance, which is not meant for concurrent use.
        byte[] digest = hashAlgorithm.ComputeHash(data);
        return digest;
    }
}
