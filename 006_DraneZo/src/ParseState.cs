/*
 * Mutable set of parse fields: version, timestamp, flags, index list, values, and start and end
 * offsets; the list and array fields start null.
 */
using System.Collections.Generic;

internal sealed class ParseState
{
    public ParseState()
    {
    }
    public int Version;
    public long Timestamp;
    public int Flags;
    public List<int> Indices;
    public int[] Values;
    public long StartOffset;
    public long EndOffset;
}
