/// <summary>
/// Holds one encoder's mutable settings as plain fields behind get and set pairs, and no setter
/// checks its value or has side effects. Defaults mark unset values: -1 for most index, mode, id,
/// flag and limit fields, long.MinValue for the four value fields, and int.MinValue for the error
/// and warning codes. Only the active handle getter alters what it returns, giving
/// DefaultValues.DefaultMatrix while no handle is set. Nothing here ties one field to another, so a
/// minimum above a maximum, for example, is stored as given.
/// </summary>
internal sealed class EncoderState
{
    /// <summary>
    /// Stores the source context at construction, and SetSourceContext can replace it later.
    /// </summary>
    internal EncoderState(flw value)
    {
        sourceContext = value;
    }

    /// <summary>
    /// Leaves the source context null until SetSourceContext is called.
    /// </summary>
    internal EncoderState()
    {
    }
    internal bool GetIsActive()
    {
        return isActive;
    }

    internal void SetIsActive(bool value)
    {
        isActive = value;
    }

    public int GetPrimaryIndex()
    {
        return primaryIndex;
    }
    public void SetPrimaryIndex(int value)
    {
        primaryIndex = value;
    }

    public int GetSecondaryIndex()
    {
        return secondaryIndex;
    }
    public void SetSecondaryIndex(int value)
    {
        secondaryIndex = value;
    }

    public int GetTertiaryIndex()
    {
        return tertiaryIndex;
    }
    public void SetTertiaryIndex(int value)
    {
        tertiaryIndex = value;
    }

    public int GetColumnIndex()
    {
        return columnIndex;
    }
    public void SetColumnIndex(int value)
    {
        columnIndex = value;
    }

    public int GetRowIndex()
    {
        return rowIndex;
    }
    public void SetRowIndex(int value)
    {
        rowIndex = value;
    }

    public int GetDepthIndex()
    {
        return depthIndex;
    }
    public void SetDepthIndex(int value)
    {
        depthIndex = value;
    }

    /// <summary>
    /// Nothing in this class consults the lock flag, so every setter still works while it is set.
    /// </summary>
    public bool GetIsLocked()
    {
        return isLocked;
    }
    public void SetIsLocked(bool value)
    {
        isLocked = value;
    }

    public long GetStartTicks()
    {
        return startTicks;
    }
    public void SetStartTicks(long value)
    {
        startTicks = value;
    }

    public long GetMinOffset()
    {
        return minOffset;
    }
    public void SetMinOffset(long value)
    {
        minOffset = value;
    }

    public long GetMaxOffset()
    {
        return maxOffset;
    }
    public void SetMaxOffset(long value)
    {
        maxOffset = value;
    }

    public int GetRetryCount()
    {
        return retryCount;
    }
    public void SetRetryCount(int value)
    {
        retryCount = value;
    }

    public int GetBufferCount()
    {
        return bufferCount;
    }
    public void SetBufferCount(int value)
    {
        bufferCount = value;
    }
    /// <summary>
    /// Never returns null unless the default itself is null, because an unset handle reads as
    /// DefaultMatrix; use GetCurrentHandle to tell an unset handle from a set one.
    /// </summary>
    public EmitContext2 GetActiveHandle()
    {
        if (activeHandle == null)
        {
            return DefaultValues.DefaultMatrix;
        }
        return activeHandle;
    }
    public void SetActiveHandle(EmitContext2 value)
    {
        activeHandle = value;
    }

    /// <summary>
    /// Returns the stored handle as is, so null means none was set.
    /// </summary>
    internal EmitContext2 GetCurrentHandle()
    {
        return activeHandle;
    }

    public int GetModeIndex()
    {
        return modeIndex;
    }
    public void SetModeIndex(int value)
    {
        modeIndex = value;
    }

    public BoundsRect2 GetPalette()
    {
        return palette;
    }
    public void SetPalette(BoundsRect2 value)
    {
        palette = value;
    }

    public int GetLevelCount()
    {
        return levelCount;
    }
    public void SetLevelCount(int value)
    {
        levelCount = value;
    }

    /// <summary>
    /// Returns the stored array itself, so element changes made by a caller are seen by every later
    /// reader.
    /// </summary>
    public double[] GetWeights()
    {
        return weights;
    }
    /// <summary>
    /// Keeps the caller's array reference, so later edits to that array show through GetWeights.
    /// </summary>
    public void SetWeights(double[] value)
    {
        weights = value;
    }

    internal long GetDeadlineTicks()
    {
        return deadlineTicks;
    }
    internal void SetDeadlineTicks(long value)
    {
        deadlineTicks = value;
    }

    internal long GetLastTicks()
    {
        return lastTicks;
    }
    internal void SetLastTicks(long value)
    {
        lastTicks = value;
    }

    internal long GetMinValue()
    {
        return minValue;
    }
    internal void SetMinValue(long value)
    {
        minValue = value;
    }
    internal long GetMaxValue()
    {
        return maxValue;
    }
    internal void SetMaxValue(long value)
    {
        maxValue = value;
    }
    internal long GetBaseline()
    {
        return baseline;
    }
    internal void SetBaseline(long value)
    {
        baseline = value;
    }
    internal long GetPeakValue()
    {
        return peakValue;
    }
    internal void SetPeakValue(long value)
    {
        peakValue = value;
    }

    public int GetFlagsValue()
    {
        return flagsValue;
    }
    public void SetFlagsValue(int value)
    {
        flagsValue = value;
    }

    /// <summary>
    /// As with GetWeights, the array is handed out by reference and not copied.
    /// </summary>
    public int[] GetIndexTable()
    {
        return indexTable;
    }
    /// <summary>
    /// Stores the reference with no copy and no check of its length.
    /// </summary>
    public void SetIndexTable(int[] value)
    {
        indexTable = value;
    }

    public int GetPendingId()
    {
        return pendingId;
    }
    public void SetPendingId(int value)
    {
        pendingId = value;
    }

    public int GetSelectedIndex()
    {
        return selectedIndex;
    }
    public void SetSelectedIndex(int value)
    {
        selectedIndex = value;
    }

    public int GetAnchorIndex()
    {
        return anchorIndex;
    }
    public void SetAnchorIndex(int value)
    {
        anchorIndex = value;
    }

    public int GetFocusIndex()
    {
        return focusIndex;
    }
    public void SetFocusIndex(int value)
    {
        focusIndex = value;
    }

    public int GetWidthHint()
    {
        return widthHint;
    }
    public void SetWidthHint(int value)
    {
        widthHint = value;
    }

    public int GetHeightHint()
    {
        return heightHint;
    }
    public void SetHeightHint(int value)
    {
        heightHint = value;
    }

    public int GetScrollOffset()
    {
        return scrollOffset;
    }
    public void SetScrollOffset(int value)
    {
        scrollOffset = value;
    }

    public int GetSampleRate()
    {
        return sampleRate;
    }
    public void SetSampleRate(int value)
    {
        sampleRate = value;
    }

    public int GetPriority()
    {
        return priority;
    }
    public void SetPriority(int value)
    {
        priority = value;
    }

    internal int GetErrorCode()
    {
        return errorCode;
    }
    internal void SetErrorCode(int value)
    {
        errorCode = value;
    }
    internal int GetWarningCode()
    {
        return warningCode;
    }
    internal void SetWarningCode(int value)
    {
        warningCode = value;
    }

    public int GetRetryLimit()
    {
        return retryLimit;
    }
    public void SetRetryLimit(int value)
    {
        retryLimit = value;
    }

    internal void SetSourceContext(flw value)
    {
        sourceContext = value;
    }

    private bool isActive;

    private bool isLocked;

    /// <summary>
    /// Tick fields default to 0, which cannot be told apart from an explicit zero.
    /// </summary>
    private long startTicks;

    /// <summary>
    /// Index fields start at -1, so a negative check tells an unset index from slot 0.
    /// </summary>
    private int primaryIndex = -1;

    private int secondaryIndex = -1;

    private int tertiaryIndex = -1;

    private int columnIndex = -1;

    private int rowIndex = -1;

    private int depthIndex = -1;

    /// <summary>
    /// The default window runs from -100 to 50, and the setters accept any pair, including a
    /// reversed one.
    /// </summary>
    private long minOffset = -100L;

    private long maxOffset = 50L;

    /// <summary>
    /// The count starts at 0 while the retry limit starts at -1, and nothing here compares the two.
    /// </summary>
    private int retryCount;

    private int bufferCount = 2;

    private EmitContext2 activeHandle;

    private int modeIndex = -1;

    /// <summary>
    /// Starts at DefaultValues.EmptyRect, so GetPalette returns null only after a caller sets null.
    /// </summary>
    private BoundsRect2 palette = DefaultValues.EmptyRect;

    private int levelCount;

    /// <summary>
    /// Starts at DefaultValues.EmptyDoubles, so GetWeights returns null only after
    /// SetWeights(null).
    /// </summary>
    private double[] weights = DefaultValues.EmptyDoubles;

    private long deadlineTicks;

    private long lastTicks;

    /// <summary>
    /// All four value fields start at long.MinValue, so an unset field compares below every other
    /// long value.
    /// </summary>
    private long minValue = long.MinValue;

    private long maxValue = long.MinValue;

    private long baseline = long.MinValue;

    private long peakValue = long.MinValue;

    /// <summary>
    /// -1 has all 32 bits set, so a caller testing bits on an unset value sees every flag as on.
    /// </summary>
    private int flagsValue = -1;

    private int[] indexTable = DefaultValues.EmptyInts1;

    private int pendingId = -1;

    private int selectedIndex = -1;

    private int anchorIndex = -1;

    private int focusIndex = -1;

    /// <summary>
    /// Zero by default, so an unset hint cannot be told apart from an explicit 0.
    /// </summary>
    private int widthHint;

    private int heightHint;

    private int scrollOffset;

    private int sampleRate = 8720;

    private int priority = -1;

    /// <summary>
    /// Both codes start at int.MinValue, so a stored 0 remains distinguishable from the unset
    /// state.
    /// </summary>
    private int errorCode = int.MinValue;

    private int warningCode = int.MinValue;

    private int retryLimit = -1;

    /// <summary>
    /// Null after the parameterless constructor until SetSourceContext runs.
    /// </summary>
    private flw sourceContext;
}
