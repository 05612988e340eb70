/// <summary>
/// A flow-category element that writes no attributes of its own; its tag comes from the string
/// resolver, and Clone copies every attribute with no exclusions.
/// </summary>
internal sealed class GenericBlockElement : StyleBase
{
    public GenericBlockElement()
    {
    }

    public override string GetTagName()
    {
        return StringResolver.bsm(-1069086777);
    }

    public override ElementCategory GetCategory()
    {
        return ElementCategory.Flow;
    }

    protected internal override void WriteAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode Clone()
    {
        var copy = new GenericBlockElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), null);
        return copy;
    }
}
