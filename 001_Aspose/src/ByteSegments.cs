/*
 * Keeps a prefix and an ordered array of byte segments, which WriteTo lays out back to back in a
 * caller's buffer.
 */
using System;

internal sealed class ByteSegments
{
    internal byte[] prefix;
    internal byte[][] segments;

    internal ByteSegments(byte[] prefix, byte[][] segments)
    {
        this.prefix = prefix;
        this.segments = segments;
    }

    /// <summary>
    /// On return offset sits just past the last byte written, so the buffer needs room for the
    /// prefix plus every segment length from offset on.
    /// </summary>
    internal void WriteTo(byte[] buffer, ref int offset)
    {
        Array.Copy(prefix, 0, buffer, offset, prefix.Length);
        offset += prefix.Length;
        for (int i = 0; i < segments.Length; i++)
        {
            Array.Copy(segments[i], 0, buffer, offset, segments[i].Length);
            offset += segments[i].Length;
        }
    }

    internal byte[] GetPrefix()
    {
        return prefix;
    }

    internal byte[][] GetSegments()
    {
        return segments;
    }
}
