/// <summary>
/// Exposes the href and target attributes of an HTML base element to script and COM as string
/// properties. Each getter reads its attribute with an empty-string default, and each setter writes
/// the value straight through.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[CssName("HTMLBaseElement")]
[JsAccess(JsExposureKind.Exposed)]
internal sealed class HtmlBaseElement : ElementBase
{
    [CssName("href")]
    public string Href
    {
    get
    {
        return this.GetAttribute(HtmlNames.Attributes.Href,string.Empty);
    }
    set
    {
        this.SetAttribute(HtmlNames.Attributes.Href,value);
    }
    }
    [CssName("target")]
    public string Target
    {
    get
    {
        return this.GetAttribute(HtmlNames.Attributes.Target,string.Empty);
    }
    set
    {
        this.SetAttribute(HtmlNames.Attributes.Target,value);
    }
    }
}
