using Aspose.Font.Cff;

/// <summary>
/// Holds the indexes of a font
/// </summary>
internal sealed class CffIndexSet
{
    private SegmentBuffer globalSubroutines;

    private SegmentBuffer charStrings;

    private SegmentBuffer strings;

    private SegmentBuffer fdIndex;

    private ScannerHolder encodingTable;

    /// <summary>
    /// Font for internal manipulations.
    /// </summary>
    private CffFont curFont;

    /// <summary>
    /// Initializes a new instance of the <see cref="CffIndexSet"/> class
    /// </summary>
    /// <param name="cffFont"><see cref="CffFont"/>.</param>
    public CffIndexSet(CffFont cffFont)
    {
        // All buffers are tied to the same font passed in.
        encodingTable = new ScannerHolder();
        globalSubroutines = new SegmentBuffer(cffFont);
        charStrings = new SegmentBuffer(cffFont);
        strings = new SegmentBuffer(cffFont);
        fdIndex = new SegmentBuffer(cffFont);
        curFont = cffFont;
    }

    public ScannerHolder GetEncodingTable()
    {
        return encodingTable;
    }

    public SegmentBuffer GetGlobalSubroutines()
    {
        return globalSubroutines;
    }

    public SegmentBuffer GetCharStrings()
    {
        return charStrings;
    }

    public SegmentBuffer GetStrings()
    {
        return strings;
    }

    public SegmentBuffer GetFdIndex()
    {
        return fdIndex;
    }

    /// <summary>
    /// Gets font associated with.
    /// </summary>
    /// <returns>Font instance associated with current instance.</returns>
    public CffFont GetFont()
    {
        return curFont;
    }
}
