/// <summary>
/// StyleBase element with a fixed tag name in the Flow and Phrasing categories. Attribute sync does
/// nothing, and cloning copies attributes but no children.
/// </summary>
internal sealed class InlineElement3 : StyleBase
{
    public InlineElement3()
    {
    }

    public override string TagName
    {
        get { return StringResolver.GetString(-1069086822); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.Flow | ElementCategory.Phrasing; }
    }

    protected internal override void SyncAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode CloneNode()
    {
        InlineElement3 clone = new InlineElement3();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), null);
        return clone;
    }
}
