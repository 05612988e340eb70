/*
 * Hashes a byte array with SHA-1 or SHA-256, chosen by the given kind, and returns the digest; any
 * other kind throws ArgumentException.
 */
using System;

internal sealed class ProfileDataEncoder
{
    internal static byte[] Encode(ProfileDataKind type, byte[] data)
    {
        switch (type)
        {
            case ProfileDataKind.Sha1:
                return new Sha1Hasher3().ComputeHash(data);
            case ProfileDataKind.Sha256:
                return new Sha256Hasher().ComputeHash(data);
            default:
                throw new ArgumentException(StringDecoder2.GetString(1580478215));
        }
    }
}
