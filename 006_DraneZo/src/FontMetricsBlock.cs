/*
 * Mutable holder of public int and long fields with no behavior; callers read and write them
 * directly, and nothing here ties one field to another.
 */
using System;

internal sealed class FontMetricsBlock
{
    public int Version;

    public long Offset;

    public int Length;

    public int Flags;

    public long Stamp;

    public long Extent;

    public int Count;

    public int Index;

    public int Mark;

    public long Base;

    public int Limit;

    public long Span;
}
