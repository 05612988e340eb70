/// <summary>
/// A metadata-category element whose content is the text string held by StringContentElement; it
/// writes no attributes of its own, and Clone copies both the text and every attribute.
/// </summary>
internal sealed class MetaElement : StringContentElement
{
    public MetaElement()
    {
    }

    public MetaElement(string text)
        : base(text)
    {
    }

    public override string GetTagName()
    {
        return StringResolver.bsm(-1069073416);
    }

    public override ElementCategory GetCategory()
    {
        return ElementCategory.Metadata;
    }

    protected internal override void WriteAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode Clone()
    {
        var copy = new MetaElement();
        copy.text = text;
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), null);
        return copy;
    }
}
