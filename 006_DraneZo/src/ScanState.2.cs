/*
 * Holds mutable scan state in public fields. Slots is a fixed array of 100 entries, and the three
 * slot indices start at -1, before any valid array index.
 */
using System.Collections.Generic;

internal sealed class ScanState
{
    public string Label;

    #region Поля

    public ParseSlot[] Slots = new ParseSlot[100];
    public int CurrentSlot = -1;
    public int PendingSlot = -1;
    public int LastSlot = -1;
    public bool IsFinished;
    public bool IsMatched;
    public int StartIndex;
    public int EndIndex;
    public IDictionary<object, object>[] Scopes;
    public IBoxMetrics Source;
    public int LineNumber;
    public int ColumnNumber;
    public int Depth;
    public int Offset;
    #endregion
}
