/// <summary>
/// Describes an index range with its value bounds and flags.
/// </summary>
internal sealed class RangeInfo
{
    /// <summary>
    /// The minimum value
    /// </summary>
    private readonly int minValue;

    /// <summary>
    /// The maximum value
    /// </summary>
    private readonly int maxValue;
    
    /// <summary>
    /// The start index
    /// </summary>
    private readonly int startIndex;
    
    /// <summary>
    /// The end index
    /// </summary>
    private readonly int endIndex;
    
    /// <summary>
    /// The leaf flag
    /// </summary>
    private readonly bool leaf;
    
    /// <summary>
    /// The terminal flag
    /// </summary>
    private readonly bool terminal;
    
    /// <summary>
    /// The marked flag
    /// </summary>
    private bool marked = false;

    /// <summary>
    /// The values are stored as given, with no check that start is below end or min below max.
    /// </summary>
    internal RangeInfo(int startIndex, int endIndex, int minValue, int maxValue, bool leaf, bool terminal)
    {
        this.startIndex = startIndex;
        this.endIndex = endIndex;
        this.minValue = minValue;
        this.maxValue = maxValue;
        this.leaf = leaf;
        this.terminal = terminal;
    }
    
    /// <summary>
    /// Gets the start index.
    /// </summary>
    /// <returns>System.Int32.</returns>
    internal int GetStartIndex()
    {
        return this.startIndex;
    }
    
    /// <summary>
    /// Gets the end index.
    /// </summary>
    /// <returns>System.Int32.</returns>
    internal int GetEndIndex()
    {
        return this.endIndex;
    }
    
    /// <summary>
    /// Gets the minimum value.
    /// </summary>
    /// <returns>System.Int32.</returns>
    internal int GetMinValue()
    {
        return this.minValue;
    }
    
    /// <summary>
    /// Gets the maximum value.
    /// </summary>
    /// <returns>System.Int32.</returns>
    internal int GetMaxValue()
    {
        return this.maxValue;
    }
    
    /// <summary>
    /// Determines whether this instance is a leaf.
    /// </summary>
    /// <returns>System.Boolean.</returns>
    internal bool IsLeaf()
    {
        return this.leaf;
    }
    
    /// <summary>
    /// Determines whether this instance is terminal.
    /// </summary>
    /// <returns><c>true</c> if this instance is terminal; otherwise, <c>false</c>.</returns>
    internal bool IsTerminal()
    {
        return this.terminal;
    }

    /// <summary>
    /// Determines whether this instance is marked.
    /// </summary>
    /// <returns><c>true</c> if this instance is marked; otherwise, <c>false</c>.</returns>
    internal bool IsMarked()
    {
        // Only this flag can change after construction; every other field is fixed by the
        // constructor.
        return this.marked;
    }

    /// <summary>
    /// Sets the marked flag.
    /// </summary>
    /// <param name="value">if set to <c>true</c> [value].</param>
    internal void SetMarked(bool value)
    {
        this.marked = value;
    }
}
