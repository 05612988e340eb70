/// <summary>
/// Extends ArrayExpression with a slot index fixed at construction and a settable selected flag,
/// which stays false until SetSelected is called.
/// </summary>
internal sealed class ContainerNode : ArrayExpression
{
    private bool selected;

    private int slotIndex = -1;

    public ContainerNode(BlockStore encoder, string text, int index)
        : base(encoder, text)
    {
        slotIndex = index;
    }

    public int GetSlotIndex()
    {
        return slotIndex;
    }

    public bool IsSelected()
    {
        return selected;
    }

    public void SetSelected(bool b)
    {
        selected = b;
    }
}
