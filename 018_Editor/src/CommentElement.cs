/// <summary>
/// Element node serialized under the tag name "div" in the Flow category. It accepts any child
/// without checks and prepares no attributes. Its clone receives a copy of the attributes but none
/// of the children.
/// </summary>
internal sealed class CommentElement : Element3
{
    public CommentElement()
    {
    }
    public override string TagName
    {
        get
        {
            return "div";
        }
    }
    public override ElementCategory Categories
    {
        get
        {
            return ElementCategory.Flow;
        }
    }
    protected internal override void PrependText<T>(T child)
    {
    }
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }
    public override HtmlNode CloneNode()
    {
        CommentElement clone = new CommentElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), (string[])null);
        return clone;
    }
}
