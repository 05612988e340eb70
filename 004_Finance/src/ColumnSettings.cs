/// <summary>
/// Holds per-column display and behaviour settings: label, caption, hint, filter kind, sort order
/// and three switches. Each setting has a getter and setter overload pair. ReadOnly and Writable
/// read and write the same flag from opposite sides, so ReadOnly(true) makes Writable() false.
/// </summary>
internal sealed class ColumnSettings : OwnedItem
{
    private string label;
    private string caption;
    private string hint;
    private ColumnKind filter;
    private SortOrder sortOrder;
    /// <summary>
    /// Searchable, writable and sortable start as true, so a new column stays open until a setter
    /// turns a switch off.
    /// </summary>
    private bool searchable = true;
    private bool writable = true;
    private bool sortable = true;

    public ColumnSettings()
    {
        owner = CellValueKind.Default;
    }

    public ColumnSettings(CellValueKind kind)
    {
        owner = kind;
    }

    /// <summary>
    /// Takes only the inherited flag from the given item; every setting here keeps its default.
    /// </summary>
    internal ColumnSettings(OwnedItem item)
    {
        CopyFlagFrom(item);
    }

    /// <summary>
    /// Copies the inherited flag and the writable switch only. Label, caption, hint, filter, sort
    /// order, searchable and sortable stay unchanged.
    /// </summary>
    internal void CopyFrom(ColumnSettings other)
    {
        CopyFlagFrom((OwnedItem)other);
        writable = other.writable;
    }

    public string Label()
    {
        return label;
    }

    public void Label(string value)
    {
        label = value;
    }

    public string Caption()
    {
        return caption;
    }

    public void Caption(string value)
    {
        caption = value;
    }

    public string Hint()
    {
        return hint;
    }

    public void Hint(string value)
    {
        hint = value;
    }

    public bool Searchable()
    {
        return searchable;
    }

    public void Searchable(bool value)
    {
        searchable = value;
    }

    internal bool Writable()
    {
        return writable;
    }

    internal void Writable(bool value)
    {
        writable = value;
    }

    public bool ReadOnly()
    {
        return !writable;
    }

    public void ReadOnly(bool value)
    {
        writable = !value;
    }

    public bool Sortable()
    {
        return sortable;
    }

    public void Sortable(bool value)
    {
        sortable = value;
    }

    public ColumnKind Filter()
    {
        return filter;
    }

    public void Filter(ColumnKind value)
    {
        filter = value;
    }

    public SortOrder SortOrder()
    {
        return sortOrder;
    }

    public void SortOrder(SortOrder value)
    {
        sortOrder = value;
    }
}
