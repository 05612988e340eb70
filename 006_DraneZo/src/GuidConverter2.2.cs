/*
 * Builds a Guid from the bytes that GuidBuilder.Compute returns for a byte range, using the whole
 * array by default.
 */
using System;

internal static class GuidConverter2
{
    public static Guid ToGuid(byte[] bytes)
    {
        return ToGuid(bytes, 0, bytes.Length);
    }

    public static Guid ToGuid(byte[] bytes, int offset, int count)
    {
        GuidBuilder builder = new GuidBuilder();
        return new Guid(builder.Compute(bytes, offset, count));
    }
}
