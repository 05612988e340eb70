internal sealed partial class StyledItem : StatusEventArgs
{
    /// <summary>
    /// Only the main constructor assigns priority; the factory methods here never set it, so it
    /// stays 0 for the items they build.
    /// </summary>
    private int priority;
    private string label;

    /// <summary>
    /// isLabel chooses only between the Label and Tooltip kinds; Note, Link, Image and Range items
    /// come from the factory methods below.
    /// </summary>
    internal StyledItem(string name, bool isLabel, int status, int priority, PackageEntry entry, string label)
        : base(name, isLabel ? StyleKind4.Label : StyleKind4.Tooltip)
    {
        SetStatus(status);
        SetContext(entry);
        this.priority = priority;
        this.label = label;
    }

    internal static StyledItem CreateLabel(string name, PackageEntry entry, string label)
    {
        StyledItem item = new StyledItem(name, StyleKind4.Label);
        item.SetContext(entry);
        item.label = label;
        return item;
    }

    internal static StyledItem CreateNote(string name, PackageEntry entry, string label)
    {
        StyledItem item = new StyledItem(name, StyleKind4.Note);
        item.SetContext(entry);
        item.label = label;
        return item;
    }

    internal static StyledItem CreateTooltip(string name, PackageEntry entry, string label)
    {
        StyledItem item = new StyledItem(name, StyleKind4.Tooltip);
        item.SetContext(entry);
        item.label = label;
        return item;
    }

    /// <summary>
    /// Link and image items get no PackageEntry context, unlike the label, note and tooltip
    /// factories.
    /// </summary>
    internal static StyledItem CreateLink(string name, string label)
    {
        StyledItem item = new StyledItem(name, StyleKind4.Link);
        item.label = label;
        return item;
    }

    internal static StyledItem CreateImage(string name, string label)
    {
        StyledItem item = new StyledItem(name, StyleKind4.Image);
        item.label = label;
        return item;
    }

    /// <summary>
    /// Range items carry an offset and length instead of a label; this factory never assigns label.
    /// </summary>
    internal static StyledItem CreateRange(string name, PackageEntry entry, long offset, long length)
    {
        StyledItem item = new StyledItem(name, StyleKind4.Range);
        item.SetName(name);
        item.SetContext(entry);
        item.SetOffset(offset);
        item.SetLength(length);
        return item;
    }

    public int GetPriority()
    {
        return priority;
    }

    public string GetLabel()
    {
        return label;
    }
}
