/// <summary>
/// Element with tag name "colgroup" in the Flow and Phrasing categories. It prepares no attributes
/// and runs no check on added children. Its clone receives a copy of the attributes but none of the
/// children.
/// </summary>
internal sealed class LineBreakElement : Element3
{
    public LineBreakElement()
    {
    }
    public override string TagName
    {
        get
        {
            return "colgroup";
        }
    }
    public override ElementCategory Categories
    {
        get
        {
            return ElementCategory.Flow | ElementCategory.Phrasing;
        }
    }
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }
    protected internal override void PrependText<T>(T child)
    {
    }
    public override HtmlNode CloneNode()
    {
        LineBreakElement clone = new LineBreakElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), (string[])null);
        return clone;
    }
}
