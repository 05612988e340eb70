/*
 * Value-type header of uint fields plus a ushort Flags. Because it is a struct, assignments and
 * by-value calls copy it, so editing a copy leaves the original unchanged.
 */
using System;

internal struct MetricsHeader
{
    internal uint Version;

    internal uint Revision;

    internal uint Checksum;

    internal uint Length;

    /// <summary>
    /// The only 16-bit field here; every other field is a 32-bit uint.
    /// </summary>
    internal ushort Flags;

    internal uint Format;

    internal uint Offset;

    internal uint Size;

    internal uint Ascent;

    internal uint Descent;

    internal uint LineGap;

    internal uint MaxWidth;

    internal uint MinWidth;

    internal uint Weight;
}
