/*
 * A plain holder of public fields with no logic; Entries and Values stay null until they are
 * assigned.
 */
using System.Collections.Generic;
using System;
internal sealed class Segment
{
    public int Index;
    public long Position;
    public int Count;
    public System.Collections.Generic.List<int> Entries;
    public int[] Values;
    public long StartOffset;
    public long EndOffset;
}
