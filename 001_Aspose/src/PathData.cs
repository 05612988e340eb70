/// <summary>
/// Holds an ArrayList of items, a start and an end offset, and reversed and complete flags, each
/// behind a plain getter and setter. No setter checks its value, so the offsets are not compared
/// with each other or with the list. The list is stored and returned as the same reference, so
/// changes made by callers are seen by every holder of it.
/// </summary>
internal sealed class PathData
{
    private System.Collections.ArrayList items;
    private long startOffset;
    private long endOffset;
    private bool isReversed;
    private bool isComplete;
    internal System.Collections.ArrayList GetItems()
    {
        return items;
    }
    internal void SetItems(System.Collections.ArrayList value)
    {
        items = value;
    }
    internal long GetStartOffset()
    {
        return startOffset;
    }
    internal void SetStartOffset(long value)
    {
        startOffset = value;
    }
    internal long GetEndOffset()
    {
        return endOffset;
    }
    internal void SetEndOffset(long value)
    {
        endOffset = value;
    }
    internal bool GetIsReversed()
    {
        return isReversed;
    }
    internal void SetIsReversed(bool value)
    {
        isReversed = value;
    }
    internal bool GetIsComplete()
    {
        return isComplete;
    }
    internal void SetIsComplete(bool value)
    {
        isComplete = value;
    }

}
