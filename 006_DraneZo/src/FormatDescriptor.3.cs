/// <summary>
/// Pairs a document handle with a formatting-object kind code and renders the pair as text.
/// GetInstance lazily builds one shared default from ParentRef.GetDefaultHandle with a fixed kind
/// and returns that same object on later calls. ToString casts the stored kind to
/// FormattingObjectKind, picks a label string for table-related kinds and places source and label
/// between three fixed StringTable strings.
/// </summary>
internal sealed class FormatDescriptor
{
    private static FormatDescriptor instance;
    private ParentRef.DocumentHandle source;
    private int kind;

    public FormatDescriptor(ParentRef.DocumentHandle source, int kind)
    {
        this.source = source;
        this.kind = kind;
    }

    internal static FormatDescriptor GetInstance()
    {
        // The object is built on the first call only, and each later call returns the cached one.
        if (instance == null)
        {
            instance = new FormatDescriptor(ParentRef.GetDefaultHandle(), 75);
        }
        return instance;
    }

    public ParentRef.DocumentHandle GetSource()
    {
        return source;
    }

    public int GetFormatKind()
    {
        return kind;
    }

    public override string ToString()
    {
        string label = string.Empty;
        // The caption kinds and any unlisted kind leave label empty, so the result still holds the
        // source and the fixed strings.
        switch ((FormattingObjectKind)kind)
        {
            case FormattingObjectKind.FO_TABLE:
                label = StringTable.GetString(-1695793571);
                break;
            case FormattingObjectKind.FO_TABLE_COLUMN:
                label = StringTable.GetString(-1695750474);
                break;
            case FormattingObjectKind.FO_TABLE_HEADER:
                label = StringTable.GetString(-1695793583);
                break;
            case FormattingObjectKind.FO_TABLE_FOOTER:
                label = StringTable.GetString(-1695791205);
                break;
            case FormattingObjectKind.FO_TABLE_BODY:
                label = StringTable.GetString(-1695793220);
                break;
            case FormattingObjectKind.FO_TABLE_ROW:
                label = StringTable.GetString(-1695796602);
                break;
            case FormattingObjectKind.FO_TABLE_CELL:
                label = StringTable.GetString(-1695793772);
                break;
            case FormattingObjectKind.FO_TABLE_AND_CAPTION:
                break;
            case FormattingObjectKind.FO_TABLE_CAPTION:
                break;
        }
        // A null source adds nothing here, because concatenating null yields an empty segment.
        return StringTable.GetString(-1695776332) + source?.ToString() + StringTable.GetString(-1695770404) + label + StringTable.GetString(-1695775932);
    }
}
