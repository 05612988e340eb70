/*
 * Stores a start, an end and a RangeKind given to the constructor and exposes them through
 * getters. Start and end are never checked against each other.
 */
using System;

internal sealed partial class Range
{
    private int start;

    private int end;

    private RangeKind kind;

    public Range(int start, int end, RangeKind kind)
    {
        this.start = start;
        this.end = end;
        this.kind = kind;
    }

    public int GetStart()
    {
        return start;
    }

    public int GetEnd()
    {
        return end;
    }

    public RangeKind GetKind()
    {
        return kind;
    }
}
