/*
 * Models HTMLStyleElement for scripting. Disabled only toggles a field, while media and type read
 * and write element values with string.Empty as the read fallback. Sheet is fetched from the
 * drawing holder on each access, and StyleElementAccessor gives other internal code access to that
 * holder.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLStyleElement")]
[Priority(PriorityLevel.Low)]
internal sealed class StyleElement : HtmlElement, ILinkStyle
{
    private readonly IDrawingHolder sheetHolder;
    private bool disabled;

    [DomName("disabled")]
    public bool Disabled
    {
        get { return disabled; }
        set { disabled = value; }
    }

    [DomName("media")]
    public string Media
    {
        get { return GetStyleValue(AttributeNames.Keys.Media, string.Empty); }
        set { SetStyleValue(AttributeNames.Keys.Media, value); }
    }

    [DomName("type")]
    public string Type
    {
        get { return GetStyleValue(AttributeNames.Keys.Type, string.Empty); }
        set { SetStyleValue(AttributeNames.Keys.Type, value); }
    }

    public IStyleSheet Sheet
    {
        get { return sheetHolder.GetSheet(); }
    }

    internal static class StyleElementAccessor
    {
        public static IDrawingHolder GetOwner(StyleElement element)
        {
            return element.sheetHolder;
        }
    }
}
