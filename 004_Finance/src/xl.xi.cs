/// <summary>
/// A mutable bag of cursor and flag fields, mostly read and written directly by other code. The
/// constructor sets their starting values, with -1 marking currentIndex and limit as unset.
/// </summary>
internal sealed class ParseState
{
    internal int currentIndex;
    internal bool isOpen;
    internal CellStyleInfo currentItem;
    internal int count;
    internal int depth;
    internal int position;
    internal int start;
    internal int length;
    internal int limit;
    internal bool isFirst;
    internal bool isLast;
    internal bool isComplete;
    internal bool isRequired;
    internal bool isVisible;
    internal bool isReady;
    internal Cell2 target;
    internal nn context;

    internal ParseState()
    {
        // -1 is the only starting value that differs from the field default. limit below also
        // starts at -1.
        this.currentIndex = -1;
        this.isOpen = false;
        // The target and context fields are not assigned here, so they also start null.
        this.currentItem = null;
        this.count = 0;
        this.depth = 0;
        this.position = 0;
        this.start = 0;
        this.length = 0;
        this.limit = -1;
        this.isFirst = false;
        this.isLast = false;
        this.isComplete = false;
        this.isRequired = false;
        this.isVisible = false;
        this.isReady = false;
    }
}
