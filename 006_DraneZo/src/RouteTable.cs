/// <summary>
/// Groups a primary list, a secondary list and a list of xgt entries, and presents them as labelled
/// IResourceLists children.
/// </summary>
internal sealed class RouteTable : IResourceLists
{
    private aky primary;

    private ttt secondary;

    private System.Collections.Generic.List<xgt> entries = new System.Collections.Generic.List<xgt>();

    internal aky GetPrimary()
    {
        return this.primary;
    }

    internal void SetPrimary(aky value)
    {
        this.primary = value;
    }

    internal ttt GetSecondary()
    {
        return this.secondary;
    }

    internal void SetSecondary(ttt value)
    {
        this.secondary = value;
    }

    internal xgt[] GetEntries()
    {
        // ToArray gives a new array, so changing it does not change entries.
        return this.entries.ToArray();
    }

    public aaua[] __n23cf4b1bdf021bc8e8bbed4e()
    {
        return new aaua[0];
    }

    /// <summary>
    /// Order is primary, then secondary, then each entry in list order. A null primary or secondary
    /// is still added, because the cast passes null through.
    /// </summary>
    public avv[] GetItems()
    {
        System.Collections.Generic.List<avv> list = new System.Collections.Generic.List<avv>();
        list.Add(new avv(StringTable3.fnyf(-1479875312), (IResourceLists)this.primary));
        list.Add(new avv(StringTable3.fnyf(-1479875277), (IResourceLists)this.secondary));
        foreach (xgt entry in this.entries)
        {
            list.Add(new avv(StringTable3.fnyf(-1479907117), (IResourceLists)entry));
        }
        return list.ToArray();
    }
}
