/// <summary>
/// "wbr" element with Flow category only; attribute handling and children come from the sectioning
/// base class.
/// </summary>
internal sealed class WbrElement : SectioningElementBase
{
    public WbrElement()
    {
    }
    public override string TagName
    {
        get
        {
            return "wbr";
        }
    }
    public override ElementCategory Categories
    {
        get
        {
            return ElementCategory.Flow;
        }
    }
    public override HtmlNode CloneNode()
    {
        WbrElement clone = new WbrElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), (string[])null);
        return clone;
    }
}
