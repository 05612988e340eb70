/*
 * Bundles the mutable parse state: line and cursor positions, a nested width table, the current
 * font, text, 100 bit sets, and three indices starting at -1.
 */
using System.Collections.Generic;

internal sealed class ParseState3
{
    public bool IsInline;
    public bool IsBreakable;
    public int LineStart;
    public int LineLength;
    public IDictionary<int, IDictionary<int, int>> WidthTable;
    public IRankedItem CurrentFont;
    public int Column;
    public int Row;
    public int Offset;
    public int Count;
    public string Text;
    public BitSet[] BitSets = new BitSet[100];
    public int LastIndex = -1;
    public int PreviousIndex = -1;
    public int MarkIndex = -1;
}
