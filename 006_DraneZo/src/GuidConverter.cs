/*
 * Builds a Guid from the Md5Hasher digest of a byte range, or of the whole array when no range is
 * given.
 */
using System;

internal static class GuidConverter
{
    public static Guid ToGuid(byte[] src)
    {
        return ToGuid(src, 0, src.Length);
    }

    public static Guid ToGuid(byte[] src, int offset, int count)
    {
        var converter = new Md5Hasher();
        return new Guid(converter.ComputeHash(src, offset, count));
    }
}
