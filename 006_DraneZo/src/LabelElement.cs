/// <summary>
/// Script-exposed label element with two string properties, access key and target, each stored as
/// an element attribute through the base class's style-value accessors. Reads pass an empty string
/// as the fallback value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable()]
[DomName("HTMLLabelElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class LabelElement : HtmlElement
{
    private ElementRef2 elementRef;
    [DomName("accessKey")]
    public string AccessKey
    {
        get
        {
            // The empty string is the fallback handed to the base accessor for when the attribute
            // has no value.
            return this.GetStyleValue(AttributeNames.Html.AccessKey, string.Empty);
        }
        set
        {
            this.SetStyleValue(AttributeNames.Html.AccessKey, value);
        }
    }
    
    [DomName("")]
    public string For
    {
        get
        {
            return this.GetStyleValue(AttributeNames.Html.For, string.Empty);
        }
        set
        {
            this.SetStyleValue(AttributeNames.Html.For, value);
        }
    }
}
