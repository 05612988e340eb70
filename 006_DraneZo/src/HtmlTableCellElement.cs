/*
 * Exposes a table cell's HTML attributes as DOM properties. Each property reads and writes one
 * named attribute through the inherited accessors. Text properties return an empty string when the
 * attribute is absent; the two span properties parse an integer, and noWrap is a boolean flag
 * handled by AttributeAccessor.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLTableCellElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class HtmlTableCellElement : HtmlElement
{
    /// <summary>
    /// DomName gives the name scripts see; the getter's second argument is the value returned when
    /// the attribute is unset.
    /// </summary>
    [DomName("abbr")]
    public string Abbr { get => GetStyleValue(AttributeNames.Html.Abbr, string.Empty); set => SetStyleValue(AttributeNames.Html.Abbr, value); }

    [DomName("align")]
    public string Align { get => GetStyleValue(AttributeNames.Html.Align, string.Empty); set => SetStyleValue(AttributeNames.Html.Align, value); }

    [DomName("axis")]
    public string Axis { get => GetStyleValue(AttributeNames.Html.Axis, string.Empty); set => SetStyleValue(AttributeNames.Html.Axis, value); }

    [DomName("bgColor")]
    public string BgColor { get => GetStyleValue(AttributeNames.Html.BgColor, string.Empty); set => SetStyleValue(AttributeNames.Html.BgColor, value); }

    [DomName("ch")]
    public string Ch { get => GetStyleValue(AttributeNames.Html.Ch, string.Empty); set => SetStyleValue(AttributeNames.Html.Ch, value); }

    [DomName("chOff")]
    public string ChOff { get => GetStyleValue(AttributeNames.Html.ChOff, string.Empty); set => SetStyleValue(AttributeNames.Html.ChOff, value); }

    /// <summary>
    /// A missing or non-numeric value reads as 1, so both "" and "abc" give one column; any other
    /// integer, including 0 or a negative, is returned as parsed.
    /// </summary>
    [DomName("colSpan")]
    public int ColSpan { get => int.TryParse(GetStyleValue(AttributeNames.Html.ColSpan, string.Empty), out int span) ? span : 1; set => SetStyleValue(AttributeNames.Html.ColSpan, value); }

    [DomName("headers")]
    public string Headers { get => GetStyleValue(AttributeNames.Html.Headers, string.Empty); set => SetStyleValue(AttributeNames.Html.Headers, value); }

    [DomName("height")]
    public string Height { get => GetStyleValue(AttributeNames.Html.Height, string.Empty); set => SetStyleValue(AttributeNames.Html.Height, value); }

    /// <summary>
    /// Kept as a flag rather than text, so it reads back as a bool without parsing.
    /// </summary>
    [DomName("noWrap")]
    public bool NoWrap { get => AttributeAccessor.GetFlag(this, AttributeNames.Html.NoWrap); set => AttributeAccessor.SetFlag(this, AttributeNames.Html.NoWrap, value); }

    /// <summary>
    /// Follows the same rule as ColSpan: absent or unparsable text reads as 1.
    /// </summary>
    [DomName("rowSpan")]
    public int RowSpan { get => int.TryParse(GetStyleValue(AttributeNames.Html.RowSpan, string.Empty), out int span) ? span : 1; set => SetStyleValue(AttributeNames.Html.RowSpan, value); }

    [DomName("scope")]
    public string Scope { get => GetStyleValue(AttributeNames.Html.Scope, string.Empty); set => SetStyleValue(AttributeNames.Html.Scope, value); }

    [DomName("vAlign")]
    public string VAlign { get => GetStyleValue(AttributeNames.Html.VAlign, string.Empty); set => SetStyleValue(AttributeNames.Html.VAlign, value); }

    [DomName("width")]
    public string Width { get => GetStyleValue(AttributeNames.Html.Width, string.Empty); set => SetStyleValue(AttributeNames.Html.Width, value); }
}
