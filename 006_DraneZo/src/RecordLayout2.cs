/// <summary>
/// Convenience class for storing commonly used values.
/// </summary>
internal sealed class RecordLayout2
{
    public uint Flags0;
    public uint linesMerged;
    public uint linesRemoved;
    public uint Flags3;
    public uint numInlines;
    public uint Flags5;
    public uint numNotInflines;
    public ClipInfo[] inlines;
    public ClipInfo[] addstreams;
    public LayoutBounds[] verticalGroups;

    /// <summary>
    /// The constructor sets every counter to zero and every array to null, so inlines, addstreams
    /// and verticalGroups must be allocated before any element is indexed.
    /// </summary>
    public RecordLayout2()
    {
        Flags0 = linesMerged = linesRemoved = Flags3 = 0;
        numInlines = Flags5 = numNotInflines = 0;
        inlines = null;
        addstreams = null;
        verticalGroups = null;
    }
}
