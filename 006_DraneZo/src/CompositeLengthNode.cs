/// <summary>
/// Holds one child item layout, and attaches each appended element while growing its own height by
/// that element's height.
/// </summary>
internal sealed class CompositeLengthNode : ElementNode8
{
    private ItemLayout _header;

    public void SetChildNode(ItemLayout value)
    {
        _header = value;
    }

    public ItemLayout GetChildNode()
    {
        return _header;
    }

    public override void Append2(ItemLayout element)
    {
        OnAttached(element);
        SetHeight(GetHeight() + element.GetHeight());
    }
}
