/// <summary>
/// A sectioning-based element that defines only its tag name; Clone creates a new instance and
/// copies every attribute with no exclusions.
/// </summary>
internal sealed class ParagraphElement : SectioningElementBase
{
    public ParagraphElement()
    {
    }

    public override string GetTagName()
    {
        return StringResolver.bsm(-1069091323);
    }

    public override HtmlNode Clone()
    {
        var copy = new ParagraphElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), null);
        return copy;
    }
}
