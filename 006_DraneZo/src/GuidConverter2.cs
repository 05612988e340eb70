/*
 * Turns a byte range into a Guid by hashing it with HashEngine and building the Guid from the hash
 * bytes; HashBytes reduces that Guid to its hash code.
 */
using System;

internal static class GuidConverter2
{
    public static Guid FromBytes(byte[] value)
    {
        return FromBytesRange(value, 0, value.Length);
    }

    public static Guid FromBytesRange(byte[] value, int start, int length)
    {
        var decoder = new HashEngine();
        var sguid = decoder.ComputeHash(value, start, length);
        return new Guid(sguid);
    }

    public static int HashBytes(byte[] sguid)
    {
        return FromBytes(sguid).GetHashCode();
    }
}
