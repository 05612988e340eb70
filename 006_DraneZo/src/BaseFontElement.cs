/*
 * Wraps a script-visible base font element, exposing its color, face and size attributes as
 * properties that read and write the element's own attributes.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[JsName("HTMLBaseFontElement")]
[ComInterfaceKind(VersionLevel.Level1)]
internal sealed class BaseFontElement : ElementBase
{
    [JsName("color")]
    public string Color 
    {
        // Passes an empty string as the fallback for when the attribute is absent; Face reads the
        // same way.
        get => GetAttributeValue(AttributeNames.Html.Color, string.Empty);
        set => SetAttributeValue(AttributeNames.Html.Color, value);
    }

    [JsName("face")]
    public string Face
    {
        get => GetAttributeValue(AttributeNames.Html.Face, string.Empty);
        set => SetAttributeValue(AttributeNames.Html.Face, value);
    }

    [JsName("size")]
    public int Size
    {
        set => SetAttributeValue(AttributeNames.Html.Size, value);
    }
}
