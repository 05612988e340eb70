/// <summary>
/// Element with tag name "p" in the Flow category that passes each added child to
/// HtmlNode.ValidateCategory with the Phrasing category. Its clone copies attributes but not
/// children.
/// </summary>
internal sealed class TemplateElement : Element3
{
    public TemplateElement()
    {
    }
    public override string TagName
    {
        get
        {
            return "p";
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
        HtmlNode.ValidateCategory<T>("p", child, ElementCategory.Phrasing);
    }
    protected internal override void PrepareAttributes(ISerializationOptions options)
    {
    }
    public override HtmlNode CloneNode()
    {
        TemplateElement clone = new TemplateElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), clone.GetAttributes(), (string[])null);
        return clone;
    }
}
