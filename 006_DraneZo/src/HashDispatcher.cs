/*
 * Computes a digest of the data with the hasher chosen by kind, using a new instance for each
 * call. Only Sha1 and Sha256 are handled, and any other kind throws ArgumentException.
 */
using System;

internal sealed class HashDispatcher
{
    internal static byte[] ComputeDigest(HashAlgorithmKind2 kind, byte[] data)
    {
        byte[] result;
        if (kind == HashAlgorithmKind2.Sha1)
        {
            Sha1Hasher7 hasher = new Sha1Hasher7();
            result = hasher.ComputeHash(data);
        }
        else if (kind == HashAlgorithmKind2.Sha256)
        {
            Sha256Hasher hasher = new Sha256Hasher();
            result = hasher.ComputeHash(data);
        }
        else
        {
            throw new ArgumentException(StringDecoder2.GetString(1580478215));
        }
        return result;
    }
}
