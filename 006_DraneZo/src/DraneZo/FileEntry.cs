/*
 * Mutable record of an int length, a long timestamp, int flags, integer list and array data, and a
 * long start and end.
 */
using System.Collections.Generic;

#pragma warning disable 1591

namespace DraneZo;

internal sealed class FileEntry
{
    public int Length;

    public long Timestamp;

    public int Flags;

    public List<int> Indices;

    public int[] Values;

    public long Start;

    public long End;
}
