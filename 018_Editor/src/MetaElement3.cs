internal sealed partial class MetaElement3 : StringContentElement
{
    public MetaElement3()
    {
        // A blank name is never stored: "#missing-page" is the fallback here, in SetNameValue and
        // in FromAttributes.
        nameValue = "#missing-page";
    }
    public MetaElement3(string text) : base(text)
    {
        nameValue = "#missing-page";
    }
    static MetaElement3()
    {
        // These three attributes mirror the name, content and scheme fields. Cloning and
        // FromAttributes skip them when copying, and PrepareAttributes writes them back from the
        // fields.
        handledAttributeNames = new string[] { "wx:bHref", "crossorigin", "wx:type" };
    }
    public override string TagName
    {
        get
        {
            return "link";
        }
    }
    public override ElementCategory Categories
    {
        get
        {
            // Flow is added only when the attribute collection is non-empty and contains
            // "timestamp"; otherwise the element is Metadata only.
            if (!(CollectionHelpers.IsEmpty<INamedValue>(Attributes) ? false : Attributes.Contains("timestamp")))
            {
                return ElementCategory.Metadata;
            }
            return ElementCategory.Metadata | ElementCategory.Flow;
        }
    }
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
        // wx:bHref is written from nameValue on every preparation, so it is always present
        // afterwards.
        Attributes.SetAttribute("wx:bHref", nameValue);
        // Blank content removes a leftover crossorigin attribute and non-blank content overwrites
        // it; wx:type follows the same rule from schemeValue.
        if (StringHelpers.IsBlank(contentValue) && Attributes.Contains("crossorigin"))
        {
            Attributes.Remove("crossorigin");
        }
        else if (!StringHelpers.IsBlank(contentValue))
        {
            Attributes.SetAttribute("crossorigin", contentValue);
        }
        if (StringHelpers.IsBlank(schemeValue) && Attributes.Contains("wx:type"))
        {
            Attributes.Remove("wx:type");
            return;
        }
        if (!StringHelpers.IsBlank(schemeValue))
        {
            Attributes.SetAttribute("wx:type", schemeValue);
        }
    }
    public override HtmlNode CloneNode()
    {
        MetaElement3 clone = new MetaElement3();
        clone.TextContent = TextContent;
        clone.nameValue = nameValue;
        clone.contentValue = contentValue;
        clone.schemeValue = schemeValue;
        // The three mapped attributes are left out because the copied fields regenerate them in
        // PrepareAttributes.
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), handledAttributeNames);
        return clone;
    }
    public string GetNameValue()
    {
        return nameValue;
    }
    public void SetNameValue(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            nameValue = "#missing-page";
            return;
        }
        nameValue = value;
    }
    public string GetContentValue()
    {
        return contentValue;
    }
    public void SetContentValue(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            // Blank input clears the field to null, which makes PrepareAttributes remove
            // crossorigin.
            contentValue = null;
            return;
        }
        contentValue = value;
    }
    public string GetSchemeValue()
    {
        return schemeValue;
    }
    public void SetSchemeValue(string value)
    {
        if (StringHelpers.IsBlank(value))
        {
            // A null schemeValue makes PrepareAttributes remove wx:type.
            schemeValue = null;
            return;
        }
        schemeValue = value;
    }
    internal static MetaElement3 FromAttributes(AttributeCollection attributes)
    {
        MetaElement3 element = new MetaElement3();
        // An empty collection yields the defaults: name "#missing-page", with no content and no
        // scheme.
        if (CollectionHelpers.IsEmpty<INamedValue>(attributes))
        {
            return element;
        }
        string name = attributes.GetAttributeValue("wx:bHref");
        // Blank attribute values are ignored, so the defaults stay in place.
        if (!StringHelpers.IsBlank(name))
        {
            element.nameValue = name;
        }
        string content = attributes.GetAttributeValue("crossorigin");
        if (!StringHelpers.IsBlank(content))
        {
            element.contentValue = content;
        }
        string scheme = attributes.GetAttributeValue("wx:type");
        if (!StringHelpers.IsBlank(scheme))
        {
            element.schemeValue = scheme;
        }
        AttributeCollection.CopyAttributesExcept(attributes, element.GetAttributes(), handledAttributeNames);
        return element;
    }
}
