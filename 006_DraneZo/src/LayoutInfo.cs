/*
 * Plain layout record holding sizes, a length, start and end offsets, an int list and an int
 * array.
 */
using System.Collections.Generic;

internal sealed class LayoutInfo
{
    public int Width;
    public long Length;
    public int Height;
    public List<int> Items;
    public int[] Values;
    public long StartOffset;
    public long EndOffset;
}
