/// <summary>
/// An HTML table cell element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("HTMLTableCellElement")]
[ApiVersion(ApiVersionKind.Standard)]
internal sealed class HtmlTableCell : HtmlElementBase
{
    /// <summary>
    /// The abbr property reflects the abbr HTML attribute, containing an alternative label for use when the header is referenced in non-visual scenarios. It must only contain plain text.
    /// </summary>
    [DomName("abbr")]
    public string Abbr
    {
        get
        {
            // The string.Empty fallback means a missing abbr attribute and an abbr set to "" read
            // the same. Callers cannot tell the two cases apart through this property.
            return GetAttribute(FormatCatalog.Attributes.Abbr, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.Abbr, value);
        }
    }

    /// <summary>
    /// The align property reflects the align HTML attribute, which specifies how the cell contents should be aligned horizontally within their row.
    /// </summary>
    [DomName("align")]
    public string Align
    {
        get
        {
            return GetAttribute(FormatCatalog.Attributes.Align, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.Align, value);
        }
    }

    /// <summary>
    /// The axis property reflects the axis HTML attribute, containing a comma-separated list of category names to which the cell belongs, for use when interpreting tables non-visually (such as by screenreaders).
    /// </summary>
    [DomName("axis")]
    public string Axis
    {
        get
        {
            return GetAttribute(FormatCatalog.Attributes.Axis, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.Axis, value);
        }
    }

    /// <summary>
    /// The bgColor property reflects the bgcolor HTML attribute, which defines the background color for the content of the cell.
    /// </summary>
    [DomName("bgColor")]
    public string BgColor
    {
        get
        {
            // The DOM name is camel-cased as bgColor, while the attribute key comes from
            // FormatCatalog.Attributes.BgColor.
            return GetAttribute(FormatCatalog.Attributes.BgColor, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.BgColor, value);
        }
    }

    /// <summary>
    /// The ch property reflects the char HTML attribute, containing a single character to use as a delimiter for aligning cell values within a column or columngroup.
    /// </summary>
    [DomName("ch")]
    public string Ch
    {
        get
        {
            // The DOM name is "ch" but the attribute read and written is char, through
            // FormatCatalog.Attributes.Char. Renaming either side separately breaks the reflection
            // between them.
            return GetAttribute(FormatCatalog.Attributes.Char, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.Char, value);
        }
    }

    /// <summary>
    /// The chOff property reflects the charoff HTML attribute, indicating the number of characters from the left which should be used to align the cell's contents with those of the other cells configured to the same character in their own ch attributes.
    /// </summary>
    [DomName("chOff")]
    public string ChOff
    {
        get
        {
            // The DOM name "chOff" maps to the charoff attribute through
            // FormatCatalog.Attributes.CharOff, not to an attribute named after the property.
            return GetAttribute(FormatCatalog.Attributes.CharOff, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.CharOff, value);
        }
    }

    /// <summary>
    /// The colSpan property reflects the colspan HTML attribute, that defines the number of columns the cell spans.
    /// </summary>
    [DomName("colSpan")]
    public int ColSpan
    {
        get
        {
            int span;
            return int.TryParse(GetAttribute(FormatCatalog.Attributes.ColSpan, string.Empty), out span) ? span : 1;
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.ColSpan, value);
        }
    }

    /// <summary>
    /// The headers property reflects the headers HTML attribute, that defines the list of header cells for the current cell. The value is expected to be a list of space-separated string tokens that reference the id attributes of other cells in the table.
    /// </summary>
    [DomName("headers")]
    public string Headers
    {
        get
        {
            // The value goes through as one string. The space-separated id tokens are not split or
            // checked here.
            return GetAttribute(FormatCatalog.Attributes.Headers, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.Headers, value);
        }
    }

    /// <summary>
    /// The height property reflects the height HTML attribute, containing a minimum cell height for the cell.
    /// </summary>
    [DomName("height")]
    public string Height
    {
        get
        {
            return GetAttribute(FormatCatalog.Attributes.Height, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.Height, value);
        }
    }

    /// <summary>
    /// The noWrap property reflects the nowrap HTML attribute, indicating that the user agent must not wrap text within the cell.
    /// </summary>
    [DomName("noWrap")]
    public bool NoWrap
    {
        get
        {
            // nowrap is read through DomAttributes.GetBoolean rather than GetAttribute, so the
            // getter yields a bool and never the empty-string fallback used by the other
            // properties.
            return DomAttributes.GetBoolean(this, FormatCatalog.Attributes.NoWrap);
        }

        set
        {
            // The bool is wrapped in a Nullable<bool> to match SetBoolean's parameter. This setter
            // never passes null, so it cannot hit whatever SetBoolean does with a null value.
            DomAttributes.SetBoolean(this, FormatCatalog.Attributes.NoWrap, new System.Nullable<bool>(value));
        }
    }

    /// <summary>
    /// The rowSpan property reflects the rowspan HTML attribute, defining the number of rows the cell spans.
    /// </summary>
    [DomName("rowSpan")]
    public int RowSpan
    {
        get
        {
            int span;
            return int.TryParse(GetAttribute(FormatCatalog.Attributes.RowSpan, string.Empty), out span) ? span : 1;
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.RowSpan, value);
        }
    }

    /// <summary>
    /// The scope property reflects the scope HTML attribute, indicating which cells the header cell refers to ("row", "col", "rowgroup" or "colgroup").
    /// </summary>
    [DomName("scope")]
    public string Scope
    {
        get
        {
            // Any string is stored unchanged. Values outside "row", "col", "rowgroup" and
            // "colgroup" are not rejected here.
            return GetAttribute(FormatCatalog.Attributes.Scope, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.Scope, value);
        }
    }

    /// <summary>
    /// The vAlign property reflects the valign HTML attribute, which specifies the vertical alignment of the cell contents within the cell.
    /// </summary>
    [DomName("vAlign")]
    public string VAlign
    {
        get
        {
            return GetAttribute(FormatCatalog.Attributes.VAlign, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.VAlign, value);
        }
    }

    /// <summary>
    /// The width property reflects the width HTML attribute, that gives a hint of the desired width of the cell in pixels or as a percent of the table's width.
    /// </summary>
    [DomName("width")]
    public string Width
    {
        get
        {
            return GetAttribute(FormatCatalog.Attributes.Width, string.Empty);
        }

        set
        {
            SetAttribute(FormatCatalog.Attributes.Width, value);
        }
    }
}
