using System.Runtime.InteropServices;

/// <summary>
/// Script-visible wrapper for the HTML paragraph element.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("HTMLParagraphElement")]
[Scope(ElementKind.Html)]
internal sealed class ParagraphElement2 : DomElement
{
    [Tag("align")]
    public string Align
    {
        get
        {
            // An attribute that is absent reads as an empty string.
            return GetAttribute(Config2.CatalogKeys.Align, string.Empty);
        }
        set
        {
            SetAttribute(Config2.CatalogKeys.Align, value);
        }
    }
}
