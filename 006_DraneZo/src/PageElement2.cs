/// <summary>
/// Holds a page's layout, its list of layout items and a bounds rectangle, and presents them as
/// child nodes through GetGlyphs. GetTables always returns an empty array. GetItems returns the
/// live list and SetItems replaces it by reference, so any changes made to that list show up in the
/// next GetGlyphs call.
/// </summary>
internal sealed class PageElement2 : IBlockProvider
{
    private LayoutInfo layout;

    private System.Collections.Generic.List<LayoutItem2> items = new System.Collections.Generic.List<LayoutItem2>();

    /// <summary>
    /// Stays RectangleF.Empty until SetBounds is called.
    /// </summary>
    private System.Drawing.RectangleF bounds = System.Drawing.RectangleF.Empty;

    public PageElement2()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal System.Collections.Generic.List<LayoutItem2> GetItems()
    {
        return items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal void SetItems(System.Collections.Generic.List<LayoutItem2> value)
    {
        items = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal LayoutInfo GetLayout()
    {
        return layout;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal void SetLayout(LayoutInfo value)
    {
        layout = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public QualifiedName2[] GetTables()
    {
        return new QualifiedName2[0];
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal System.Drawing.RectangleF GetBounds()
    {
        return bounds;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal void SetBounds(System.Drawing.RectangleF value)
    {
        bounds = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ChildNode[] GetGlyphs()
    {
        // A new array is built on every call: the layout node comes first, then one node per item
        // in list order.
        System.Collections.Generic.List<ChildNode> nodes = new System.Collections.Generic.List<ChildNode>();
        // If SetLayout has never been called, layout is null and casting null to the interface
        // passes null into the node.
        nodes.Add(new ChildNode(StringTable5.Lookup(-844726056), (IBlockProvider)layout));
        foreach (LayoutItem2 item in items)
        {
            nodes.Add(new ChildNode(StringTable5.Lookup(-844728473), StringTable5.Lookup(-844726038), (IBlockProvider)item, StringTable5.Lookup(-844728449)));
        }
        return nodes.ToArray();
    }
}
