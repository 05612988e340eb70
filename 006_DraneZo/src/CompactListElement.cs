/// <summary>
/// Exposes a write-only, scriptable compact flag for the directory element, storing each assignment
/// as a style value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("HTMLDirectoryElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class CompactListElement : HtmlElement
{
    [DomName("compact")]
    public bool Compact
    {
        set { SetStyleValue(AttributeNames.Html.Compact, value); }
    }
}
