internal sealed partial class StyledItem2 : StatusEventArgs
{
    /// <summary>
    /// Set only by the begin/end constructor; items from the factory methods keep 0.
    /// </summary>
    private int level;

    /// <summary>
    /// isBegin chooses the Begin or End kind; status and the package entry are stored before the
    /// level.
    /// </summary>
    internal StyledItem2(string name, bool isBegin, int status, int level, PackageEntry entry)
        : base(name, isBegin ? StyleKind4.Begin : StyleKind4.End)
    {
        SetStatus(status);
        SetContext(entry);
        this.level = level;
    }

    /// <summary>
    /// After building a Detailed item, sets the name again and attaches the entry, offset and
    /// length.
    /// </summary>
    internal static StyledItem2 CreateDetailed(string name, PackageEntry entry, long offset, long length)
    {
        StyledItem2 item = new StyledItem2(name, StyleKind4.Detailed);
        item.SetName(name);
        item.SetContext(entry);
        item.SetOffset(offset);
        item.SetLength(length);
        return item;
    }

    internal static StyledItem2 CreateSimple(string name)
    {
        return new StyledItem2(name, StyleKind4.Simple);
    }

    internal static StyledItem2 CreateBlank(string name)
    {
        return new StyledItem2(name, StyleKind4.Blank);
    }

    public int GetLevel()
    {
        return level;
    }
}
