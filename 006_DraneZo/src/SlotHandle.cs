/// <summary>
/// Pairs a slot index with a CollectionItem2 handle. Both are set once in the constructor through
/// private setters, so neither changes after construction.
/// </summary>
internal sealed class SlotHandle
{
    private int slotIndex;

    private CollectionItem2 handle;

    internal SlotHandle(int a, CollectionItem2 b)
    {
        this.SetSlotIndex(a);
        this.SetHandle(b);
    }

    internal int GetSlotIndex()
    {
        return this.slotIndex;
    }

    private void SetSlotIndex(int a)
    {
        this.slotIndex = a;
    }

    internal CollectionItem2 GetHandle()
    {
        return this.handle;
    }

    private void SetHandle(CollectionItem2 a)
    {
        this.handle = a;
    }
}
