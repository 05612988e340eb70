/// <summary>
/// A leaf node that defines only its tag name; Clone creates a new instance and copies every
/// attribute, since it holds no fields of its own.
/// </summary>
internal sealed class PlainMarkerElement : LeafNode
{
    public PlainMarkerElement()
    {
    }

    public override string GetTagName()
    {
        return StringResolver.bsm(-1069093864);
    }

    public override HtmlNode Clone()
    {
        var copy = new PlainMarkerElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), null);
        return copy;
    }
}
