/// <summary>
/// Exposes a table cell's HTML attributes to script as properties, each read and written through
/// one Config2.CatalogKeys entry. String getters pass string.Empty to GetAttribute as the fallback,
/// and setters hand the value over unchanged. ColSpan and RowSpan parse the attribute text as an
/// int and fall back to 1. NoWrap goes through Accessors as a flag instead of as text.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLTableCellElement")]
[Scope(ElementKind.Window)]
internal sealed class TableCellElement2 : DomElement
{
    [Tag("abbr")]
    public string Abbr
    {
        get
        {
            // Returned as raw text with no parsing, so any value stored by the setter reads back
            // as is.
            return GetAttribute(Config2.CatalogKeys.CatalogKey086, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey086, value);
        }
    }
    [Tag("align")]
    public string Align
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey023, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey023, value);
        }
    }
    [Tag("axis")]
    public string Axis
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey087, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey087, value);
        }
    }
    [Tag("bgColor")]
    public string BgColor
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey031, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey031, value);
        }
    }
    [Tag("ch")]
    public string Ch
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey088, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey088, value);
        }
    }
    [Tag("chOff")]
    public string ChOff
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey089, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey089, value);
        }
    }
    [Tag("colSpan")]
    public int ColSpan
    {
        get
        {
            int span;
            // Text that int.TryParse rejects, such as "", "2.5" or "99999999999", gives 1. Text
            // such as "0" or "-3" parses and is returned unchanged.
            return int.TryParse(GetAttribute(Config2.CatalogKeys.CatalogKey090, string.Empty), out span) ? span : 1;
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey090, value);
        }
    }
    [Tag("headers")]
    public string Headers
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey091, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey091, value);
        }
    }
    [Tag("height")]
    public string Height
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey018, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey018, value);
        }
    }
    [Tag("noWrap")]
    public bool NoWrap
    {
        get
        {
            // Read and written through Accessors instead of GetAttribute and SetAttribute, so no
            // text parsing or string fallback applies.
            return Accessors.HasAttributeNode(this, Config2.CatalogKeys.CatalogKey092);
        }
        set
        {
            Accessors.ApplyAttribute(this, Config2.CatalogKeys.CatalogKey092, value);
        }
    }
    [Tag("rowSpan")]
    public int RowSpan
    {
        get
        {
            int span;
            // Same parsing and fallback of 1 as ColSpan, on its own key.
            return int.TryParse(GetAttribute(Config2.CatalogKeys.CatalogKey093, string.Empty), out span) ? span : 1;
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey093, value);
        }
    }
    [Tag("scope")]
    public string Scope
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey094, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey094, value);
        }
    }
    [Tag("vAlign")]
    public string VAlign
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey095, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey095, value);
        }
    }
    [Tag("width")]
    public string Width
    {
        get
        {
            return GetAttribute(Config2.CatalogKeys.CatalogKey014, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.CatalogKey014, value);
        }
    }
}
