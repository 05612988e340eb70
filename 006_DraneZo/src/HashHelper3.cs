/*
 * Hashes input by kind: SHA-1 goes through Sha1Hasher2, and SHA-256 goes through the framework's
 * SHA256, disposed after use. Any other kind throws ArgumentException.
 */
using System;
using System.Security.Cryptography;

internal sealed class HashHelper3
{
    internal static byte[] ComputeHash(HashAlgorithmKind kind, byte[] input)
    {
        if (kind == HashAlgorithmKind.Sha1)
        {
            Sha1Hasher2 hasher = new Sha1Hasher2();
            byte[] hash = hasher.ComputeHash(input);
            return hash;
        }

        if (kind == HashAlgorithmKind.Sha256)
        {
            byte[] hash;
            using (var sha = SHA256.Create())
            {
                hash = sha.ComputeHash(input);
            }
            return hash;
        }

        throw new ArgumentException("digestType");
    }
}
