/// <summary>
/// Stores a name and a linked value under value kind 2. CopyFrom takes only kind-2 sources, and
/// Clone returns a new item that shares the same linked reference.
/// </summary>
internal sealed class ChainedItem : TypedNodeBase {
    private PropertyValue linkedItem;

    public ChainedItem() : base(2) {
    }

    public PropertyValue GetLinkedItem() {
        return linkedItem;
    }

    public void SetLinkedItem(PropertyValue item) {
        linkedItem = item;
    }

    public override PropertyValue CopyFrom(PropertyValue source) {
        // The name is set before the kind check, so a rejected source has already overwritten this
        // item's name when the exception is thrown.
        this.SetName(source.GetName());
        if (source.GetValueKind() == 2) {
            SetLinkedItem(((ChainedItem)source).GetLinkedItem());
        } else {
            throw new System.ArgumentOutOfRangeException();
        }

        return this;
    }

    public override PropertyValue Clone() {
        ChainedItem copy = new ChainedItem();
        copy.SetLinkedItem(GetLinkedItem());
        copy.SetName(GetName());
        return copy;
    }
}
