internal sealed partial class TitleElement : StringContentElement
{
    public TitleElement()
    {
        // titleText is never blank: "#missing-page" is used here, in SetTitleText, and when
        // FromAttributes finds a blank wx:bHref.
        titleText = "#missing-page";
    }
    public TitleElement(string text) : base(text)
    {
        titleText = "#missing-page";
    }
    public override string TagName
    {
        get
        {
            return "base";
        }
    }
    public override ElementCategory Categories
    {
        get
        {
            return ElementCategory.Metadata | ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
        // wx:bHref is rewritten from titleText on every preparation, which is why cloning and
        // FromAttributes leave that attribute out of their copies.
        Attributes.SetAttribute("wx:bHref", titleText);
    }
    public override HtmlNode CloneNode()
    {
        TitleElement clone = new TitleElement();
        // Besides the attributes, the clone carries the text content and titleText; child elements
        // are not copied here.
        clone.TextContent = TextContent;
        clone.titleText = titleText;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), new string[] { "wx:bHref" });
        return clone;
    }
    public string GetTitleText()
    {
        return titleText;
    }
    public void SetTitleText(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            titleText = "#missing-page";
            return;
        }
        titleText = value;
    }
    internal static TitleElement FromAttributes(AttributeCollection attributes)
    {
        TitleElement element = new TitleElement();
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
        {
            // An empty collection gives the default element whose titleText is "#missing-page".
            return element;
        }
        string value = attributes.GetAttributeValue("wx:bHref");
        if (!StringHelpers.IsBlank(value))
        {
            element.titleText = value;
        }
        AttributeCollection.CopyAttributesExcept(attributes, element.GetAttributes(), new string[] { "wx:bHref" });
        return element;
    }
}
