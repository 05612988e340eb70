using System.Runtime.InteropServices;

/// <summary>Represents the functionality of the HTML &lt;iframe&gt; element</summary>
[ComVisible(true)]
[Scriptable]
[DomName("HTMLIFrameElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class HtmlIFrameElement : HtmlElement
{
    /// <summary>
    /// Backs the read-only ContentDocument property. This class exposes no setter for it.
    /// </summary>
    private Context4 contentDocument;

    /// <summary>Align the iFrame with the text. See also [http://www.w3.org/TR/html4/struct/objects.html#edef-IFRAME Align attributes HTML 4.01 spec].</summary>
    [DomName("align")]
    public string Align
    {
        // Every attribute getter passes string.Empty as the fallback, so an absent attribute reads
        // as an empty string, not null. Callers can test the length without a null check.
        get { return base.GetStyleValue(AttributeNames.AttributeNames.iFrame__align, string.Empty); }
        set { base.SetStyleValue(AttributeNames.AttributeNames.iFrame__align, value); }
    }

    /// <summary>Frame border. See also [http://www.w3.org/TR/html4/struct/objects.html#edef-IFRAME frameBorder].</summary>
    [DomName("frameBorder")]
    public string FrameBorder
    {
        get { return base.GetStyleValue(AttributeNames.AttributeNames.iFrame__frameBorder, string.Empty); }
        set { base.SetStyleValue(AttributeNames.AttributeNames.iFrame__frameBorder, value); }
    }

    /// <summary>Frame height. See also [http://www.w3.org/TR/html4/struct/objects.html#edef-IFRAME height].</summary>
    [DomName("height")]
    public string Height
    {
        get { return base.GetStyleValue(AttributeNames.AttributeNames.iFrame__height, string.Empty); }
        set { base.SetStyleValue(AttributeNames.AttributeNames.iFrame__height, value); }
    }

    /// <summary>URI that links to a longer description. See also [http://www.w3.org/TR/html4/struct/objects.html#edef-IFRAME longDesc].</summary>
    [DomName("longDesc")]
    public string LongDesc
    {
        get { return base.GetStyleValue(AttributeNames.AttributeNames.iFrame__longDesc, string.Empty); }
        set { base.SetStyleValue(AttributeNames.AttributeNames.iFrame__longDesc, value); }
    }

    /// <summary>Frame margin height, in pixels. See also [http://www.w3.org/TR/html4/struct/objects.html#edef-IFRAME marginHeight].</summary>
    [DomName("marginHeight")]
    public string MarginHeight
    {
        get { return base.GetStyleValue(AttributeNames.AttributeNames.iFrame__marginHeight, string.Empty); }
        set { base.SetStyleValue(AttributeNames.AttributeNames.iFrame__marginHeight, value); }
    }

    /// <summary>Frame margin width, in pixels. See also [http://www.w3.org/TR/html4/struct/objects.html#edef-IFRAME marginWidth].</summary>
    [DomName("marginWidth")]
    public string MarginWidth
    {
        get { return base.GetStyleValue(AttributeNames.AttributeNames.iFrame__marginWidth, string.Empty); }
        set { base.SetStyleValue(AttributeNames.AttributeNames.iFrame__marginWidth, value); }
    }

    /// <summary>The frame name (object of the target attribute). See also [http://www.w3.org/TR/html4/struct/objects.html#edef-IFRAME name].</summary>
    [DomName("name")]
    public string Name
    {
        get { return base.GetStyleValue(AttributeNames.AttributeNames.iFrame__name, string.Empty); }
        set { base.SetStyleValue(AttributeNames.AttributeNames.iFrame__name, value); }
    }

    /// <summary>Scrolling indicate the presence or absence of scrollbar and border.</summary>
    [DomName("scrolling")]
    public string Scrolling
    {
        get { return base.GetStyleValue(AttributeNames.AttributeNames.iFrame__scrolling, string.Empty); }
        set { base.SetStyleValue(AttributeNames.AttributeNames.iFrame__scrolling, value); }
    }

    /// <summary>
    /// Src stores and returns the raw attribute text the same way as the other attributes. This
    /// class does not resolve or check it as a URI.
    /// </summary>
    [DomName("src")]
    public string Src
    {
        get { return base.GetStyleValue(AttributeNames.AttributeNames.iFrame__src, string.Empty); }
        set { base.SetStyleValue(AttributeNames.AttributeNames.iFrame__src, value); }
    }

    /// <summary>Frame width.</summary>
    [DomName("width")]
    public string Width
    {
        get { return base.GetStyleValue(AttributeNames.AttributeNames.iFrame__width, string.Empty); }
        set { base.SetStyleValue(AttributeNames.AttributeNames.iFrame__width, value); }
    }

    /// <summary>The frame's content document. See also [http://www.w3.org/TR/DOM-Level-2-HTML/html.html#ID-7500001 contentDocument] and [http://www.mozilla.org/docs/dom/domref/dom_specialobjs_ref10.html Mozilla].</summary>
    [DomName("contentDocument")]
    internal Context4 ContentDocument
    {
        get { return this.contentDocument; }
    }

    /// <summary>
    /// Static accessor for code that holds only the element. It returns the same object as the
    /// ContentDocument property.
    /// </summary>
    internal static class HtmlIFrameElementExtensions
    {
        /// <summary>
        /// element must not be null. Reading the property through a null reference throws.
        /// </summary>
        public static Context4 GetContentDocument(HtmlIFrameElement element)
        {
            return element.ContentDocument;
        }
    }
}
