/*
 * Mutable scan state that groups a mode, a position, a depth, an index list, a value array, and
 * start and end positions; the list and array start out null.
 */
using System.Collections.Generic;
using DraneZo;

internal sealed class ScanState
{
    public int Mode;
    public long Position;
    public int Depth;
    public List<int> Indices;
    public int[] Values;
    public long Start;
    public long End;
}
