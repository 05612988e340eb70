/// <summary>
/// Adds only a tag name to TimestampedElement; Clone creates a new instance and copies the
/// attribute collection with no exclusions.
/// </summary>
internal sealed class ContentElement : TimestampedElement
{
    public ContentElement()
    {
    }

    public override string GetTagName()
    {
        return StringResolver.bsm(-1069092706);
    }

    public override HtmlNode Clone()
    {
        var copy = new ContentElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), null);
        return copy;
    }
}
