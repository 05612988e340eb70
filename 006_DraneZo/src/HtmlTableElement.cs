[Scriptable]
[System.Runtime.InteropServices.ComVisible(true)]
[Tag("HTMLTableElement")]
[Scope(ElementKind.Html)]
internal sealed partial class HtmlTableElement : DomElement
{
    TableSectionElement lastBody = null;
    [Tag("tHead")]
    [Exposed]
    public TableSectionElement THead
    {
        get
        {
            return this.FindSection(Config2.ActionKeys.ActionKey085);
        }
    }

    [Tag("tFoot")]
    [Exposed]
    public TableSectionElement TFoot
    {
        get
        {
            return this.FindSection(Config2.ActionKeys.ActionKey086);
        }
    }

    /// <summary>
    /// Returns the first matching descendant section in document order, or null when none match or
    /// the match is not a TableSectionElement.
    /// </summary>
    TableSectionElement FindSection(NullableText qualifiedName)
    {
        NodeMatchFilter filter = NodeMatchFilter.Create(qualifiedName, (Node4)this);
        ItemList10 gd = new ItemList10(this, filter);
        if (gd.Length > 0)
            return gd[0] as TableSectionElement;
        return null;
    }

    [Tag("rows")]
    public HtmlCollection Rows
    {
        get
        {
            NodeMatchFilter filter = NodeMatchFilter.Create(Config2.ActionKeys.ActionKey087, (Node4)this);
            return new ItemList10(this, filter);
        }
    }

    [Tag("tBodies")]
    public HtmlCollection TBodies
    {
        get
        {
            NodeMatchFilter filter = NodeMatchFilter.Create(Config2.ActionKeys.ActionKey084, (Node4)this);
            return new ItemList10(this, filter);
        }
    }

    /// <summary>
    /// The last body is cached on first use and never refreshed here, so bodies added or removed
    /// later are not reflected.
    /// </summary>
    internal TableSectionElement GetLastBody()
    {
        if (this.lastBody == null)
        {
            HtmlCollection col = TBodies;
            if (col.Length > 0)
                this.lastBody = col[col.Length - 1] as TableSectionElement;
        }
        return this.lastBody;
    }

    [Tag("align")]
    public string Align
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey023, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey023, value); }
    }

    [Tag("bgColor")]
    public string BgColor
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey031, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey031, value); }
    }

    [Tag("border")]
    public string Border
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey058, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey058, value); }
    }

    [Tag("cellPadding")]
    public string CellPadding
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey100, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey100, value); }
    }

    [Tag("cellSpacing")]
    public string CellSpacing
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey099, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey099, value); }
    }

    [Tag("frame")]
    public string Frame
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey098, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey098, value); }
    }

    /// <summary>
    /// Unlike the other attributes, this one falls back to a non-empty default.
    /// </summary>
    [Tag("rules")]
    public string Rules
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey097, StringDecoder2.GetString(1580699529)); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey097, value); }
    }

    [Tag("summary")]
    public string Summary
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey096, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey096, value); }
    }

    [Tag("width")]
    public string Width
    {
        get { return this.GetAttribute(Config2.CatalogKeys.CatalogKey014, string.Empty); }
        set { this.SetAttribute(Config2.CatalogKeys.CatalogKey014, value); }
    }

    /// <summary>
    /// An existing head is returned unchanged. A new one goes right after the caption, or before
    /// the first element child when there is no caption.
    /// </summary>
    [Tag("createTHead")]
    public Element6 CreateTHead()
    {
        DomElement myhead = THead;
        if (myhead != null)
            return myhead;
        DomElement cd = OwnerDocument.CreateElement(StringDecoder2.GetString(1580394472)) as DomElement;
        DomElement myCaption = Caption;
        if (myCaption != null)
            return InsertBefore(cd, myCaption.NextSibling) as DomElement;
        return InsertBefore(cd, FirstElementChild) as DomElement;
    }

    [Tag("deleteTHead")]
    public void DeleteTHead()
    {
        DeleteSection(THead);
    }

    /// <summary>
    /// Appended as the last child, then found again through the TFoot lookup, not the created node.
    /// </summary>
    [Tag("createTFoot")]
    public Element6 CreateTFoot()
    {
        if (TFoot == null)
            AppendChild(OwnerDocument.CreateElement(StringDecoder2.GetString(1580394492)));
        return TFoot;
    }

    [Tag("deleteTFoot")]
    public void DeleteTFoot()
    {
        DeleteSection(TFoot);
    }

    /// <summary>
    /// The caption is inserted as the first element child, and only if none exists.
    /// </summary>
    [Tag("createCaption")]
    public Element6 CreateCaption()
    {
        if (Caption == null)
            InsertBefore(OwnerDocument.CreateElement(StringDecoder2.GetString(1580393844)), FirstElementChild);
        return Caption;
    }

    [Tag("deleteCaption")]
    public void DeleteCaption()
    {
        DeleteSection(Caption);
    }

    void DeleteSection(DomElement section)
    {
        if (section != null)
            RemoveChild(section);
    }

    /// <summary>
    /// -1 means the last row, and is a no-op on an empty table. Any other index outside 0..Length-1
    /// throws. The row is removed from its own parent, which may be a section rather than the
    /// table.
    /// </summary>
    [Tag("deleteRow")]
    public void DeleteRow(int index)
    {
        DomElement current;
        HtmlCollection rows = Rows;
        if (index < -1 || index >= rows.Length)
            ThrowHelper.ThrowError1();

        if (index == -1 && rows.Length == 0)
            return;

        if (index != -1)
            current = rows[index] as DomElement;
        else
            current = rows[rows.Length - 1] as DomElement;

        current.ParentElement.RemoveChild(current);
    }
}
