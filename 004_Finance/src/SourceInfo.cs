/// <summary>
/// Holds an enabled flag, a DimensionMemberItem source, a title and a list of CellEntry items
/// through get/set method pairs. The item list has no setter and is created on the first GetItems
/// call, so every call returns the same non-null list, which callers fill in place.
/// </summary>
internal sealed class SourceInfo
{
    private bool enabled;
    private DimensionMemberItem source;
    private string title;
    private System.Collections.Generic.List<CellEntry> items;

    public SourceInfo()
    {
    }

    public bool GetEnabled()
    {
        return this.enabled;
    }

    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public DimensionMemberItem GetSource()
    {
        return this.source;
    }

    public void SetSource(DimensionMemberItem value)
    {
        this.source = value;
    }

    public string GetTitle()
    {
        return this.title;
    }

    public void SetTitle(string value)
    {
        this.title = value;
    }

    public System.Collections.Generic.List<CellEntry> GetItems()
    {
        if (this.items == null)
        {
            this.items = new System.Collections.Generic.List<CellEntry>();
        }
        return this.items;
    }
}
