/*
 * Picks a hasher by the yym value and returns its digest of the data: swj.fbfi for K and
 * olc.ComputeHash for A, while any other value throws ArgumentException.
 */
using System;

internal sealed class DigestHelper
{
    internal static byte[] ComputeDigest(yym algorithm, byte[] data)
    {
        switch (algorithm)
        {
            case yym.K:
                {
                    swj hasher = new swj();
                    return hasher.fbfi(data);
                }
            case yym.A:
                {
                    olc hasher = new olc();
                    return hasher.ComputeHash(data);
                }
            default:
                throw new System.ArgumentException((StringDecoder.cnxq(-1297740110)));
        }
    }
}
