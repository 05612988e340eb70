/*
 * Exposes an HTML base element's href and target to script under their DOM names. Each property is
 * read through GetStyleValue with an empty-string second argument and written through
 * SetStyleValue.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("HTMLBaseElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class HtmlBaseElement : HtmlElement
{
    [DomName("href")]
    public string Href
    {
        get => GetStyleValue(AttributeNames.nmp.disp, string.Empty);
        set => SetStyleValue(AttributeNames.nmp.disp, value);
    }

    [DomName("target")]
    public string Target
    {
        get => GetStyleValue(AttributeNames.nmp.dith, string.Empty);
        set => SetStyleValue(AttributeNames.nmp.dith, value);
    }
}
