/// <summary>
/// Resource element whose text measurements are always zero.
/// </summary>
internal sealed class ResourceElement : BoundElement, IDocumentTree, INodeRange, IFontHost, IChannelState, IStreamObject, DocumentContext
{
    /// <summary>
    /// Built lazily by GetNodes; it stays null while the resource dictionary lacks the entry, so
    /// each later call repeats the lookup.
    /// </summary>
    private IDocumentNodeMap _nodes;

    public ResourceElement(IChannelState channel) : base(channel)
    {
        Initialize();
        // A missing or empty layer triggers destination naming from the channel's resolved
        // settings.
        if (GetLayer() == null || GetLayer().GetValue() == string.Empty)
        {
            OutlineDestinationNamer.ForContext(channel.GetResolvedSettings()).AssignDestinationNames(this);
        }
    }

    public IMutableNodeList GetStyle() => GetResourceDict().GetChild(StringDecoder2.GetString(1580572494)).GetSdl();

    public INamedValueMap GetProperties() => GetResourceDict().GetChild(StringDecoder2.GetString(1580228809)).GetNamedValueMap();

    /// <summary>
    /// Caches the graphics-state node map on the first call that finds the key in the resource
    /// dictionary; otherwise returns null.
    /// </summary>
    public IDocumentNodeMap GetNodes()
    {
        if (_nodes == null && GetResourceDict().ContainsKey(StringDecoder2.GetString(1580206073)))
            _nodes = PdfObjectFactory.CreateGraphicsState(GetResourceDict().GetChild(StringDecoder2.GetString(1580206073)).GetNamedValueMap());

        return _nodes;
    }

    /// <summary>
    /// Always reports itself as a subset; SetSubset and Prepare are no-ops, so that state cannot
    /// change.
    /// </summary>
    public override bool IsSubset() => true;

    public override void SetSubset(bool subset) { /* Do nothing. */ }

    public override void Prepare() { /* Do nothing. */ }

    public override double MeasureText(ITextCursor cursor, double size) => 0;

    public override double MeasureText(ITextCursor cursor, double size, out CoordinatePair2[] positions)
    {
        // Returns zero width but still allocates one default position per character of the
        // cursor's next token.
        positions = new CoordinatePair2[cursor.ReadToken().Length];
        return 0;
    }

    public override void MeasureLayout(ITextCursor cursor, double size, out double measured, out double extent, out CoordinatePair2[] positions, out bool fits, bool flag)
    {
        // extent echoes the requested size and fits is true whatever the input; measured comes
        // from the zero-width overload.
        extent = size;
        fits = true;
        measured = MeasureText(cursor, size, out positions);
    }

    public override double MeasureRange(ITextCursor cursor, int start, int end, double size) => 0;

    public override double MeasureRange(ITextCursor cursor, int start, int end, double size, out CoordinatePair2[] positions)
    {
        // The range is inclusive: start 2 and end 4 give three positions.
        positions = new CoordinatePair2[end - start + 1];
        return 0;
    }

    public override double MeasureText(string text, double size) => 0;

    public override double MeasureText(string text, double size, out CoordinatePair2[] positions)
    {
        positions = new CoordinatePair2[text.Length];
        return 0;
    }

    /// <summary>
    /// The extra flag is ignored and the call forwards to the overload without it.
    /// </summary>
    public override double MeasureRange(ITextCursor cursor, int start, int end, double size, out CoordinatePair2[] positions, bool flag) =>
        MeasureRange(cursor, start, end, size, out positions);

    /// <summary>
    /// Writes nothing to the channel.
    /// </summary>
    internal override void WriteStream(IChannelState channel) { }
}
