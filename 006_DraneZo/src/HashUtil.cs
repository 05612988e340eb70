/*
 * Returns a digest of the data for the MD5 or SHA1 value of tin, using lmj for MD5 and iy for
 * SHA1. Any other value throws ArgumentException.
 */
using System;
using System.Security.Cryptography;

internal sealed class HashUtil
{
    internal static byte[] ComputeDigest(tin algorithm, byte[] data)
    {
        if (algorithm == tin.MD5)
        {
            lmj md5 = new lmj();
            return md5.demq(data);
        }
        else if (algorithm == tin.SHA1)
        {
            var sha1 = new iy();
            return sha1.ComputeHash(data);
        }
        else
        {
            throw new ArgumentException(StringTable.aeqn(-566635006));
        }
    }
};
