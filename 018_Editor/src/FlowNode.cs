/// <summary>
/// Flow content element that accepts any content.
/// </summary>
internal sealed class FlowNode : Element3
{
    public FlowNode()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069048349); }
    }

    public override ElementCategory Category
    {
        // The category is only Flow, so a parent that requires the Phrasing bit refuses this node.
        get { return ElementCategory.Flow; }
    }

    protected internal override void PrependText<T>(T child)
    {
        // Passing None makes the bit test always pass, because (category & 0) equals 0, so only a
        // null child is rejected.
        HtmlNode.ValidateCategory<T>(StringResolver.Resolve(-1069048349), child, ElementCategory.None);
    }

    protected internal override void BeforeSerialize(ISerializationOptions options)
    {
    }

    public override HtmlNode CloneNode()
    {
        FlowNode copy = new FlowNode();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), null);
        return copy;
    }
}
