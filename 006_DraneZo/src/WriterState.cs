/// <summary>
/// Holds seven integer counters for a writer's layout progress: indent, list depth, column and row
/// counts, line width, pending spaces and code depth. Each counter has a plain getter and setter,
/// and none is validated or range-checked.
/// </summary>
internal sealed class WriterState
{
    private int _indentLevel;
    private int _listDepth;
    private int _columnCount;
    private int _rowCount;
    private int _lineWidth;
    private int _pendingSpaces;
    private int _codeDepth;

    /// <summary>
    /// Every counter starts at zero through its setter, so a new state describes an empty,
    /// unindented position.
    /// </summary>
    internal WriterState()
    {
        SetIndentLevel(0);
        SetListDepth(0);
        SetColumnCount(0);
        SetRowCount(0);
        SetLineWidth(0);
        SetPendingSpaces(0);
        SetCodeDepth(0);
    }
    internal int GetIndentLevel()
    {
        return _indentLevel;
    }
    internal void SetIndentLevel(int value)
    {
        _indentLevel = value;
    }
    internal int GetListDepth()
    {
        return _listDepth;
    }
    internal void SetListDepth(int value)
    {
        _listDepth = value;
    }
    internal int GetColumnCount()
    {
        return _columnCount;
    }
    internal void SetColumnCount(int value)
    {
        _columnCount = value;
    }
    internal int GetRowCount()
    {
        return _rowCount;
    }
    internal void SetRowCount(int value)
    {
        _rowCount = value;
    }
    internal int GetLineWidth()
    {
        return _lineWidth;
    }
    internal void SetLineWidth(int value)
    {
        _lineWidth = value;
    }
    internal int GetPendingSpaces()
    {
        return _pendingSpaces;
    }
    internal void SetPendingSpaces(int value)
    {
        _pendingSpaces = value;
    }
    internal int GetCodeDepth()
    {
        return _codeDepth;
    }
    internal void SetCodeDepth(int value)
    {
        _codeDepth = value;
    }
}
