/// <summary>
/// Exposes two typed lists kept in the inherited property store. Slot 1 holds tags and slot 2 holds
/// frames, and each getter casts the stored object back.
/// </summary>
internal abstract class ItemContainerBase : ItemHolderBase, IListProvider {
    public System.Collections.Generic.List<ItemTag> GetTags() {
        // A null slot casts to null, and a value of another type throws InvalidCastException.
        return (System.Collections.Generic.List<ItemTag>)GetProperty(1);
    }
    public void SetTags(System.Collections.Generic.List<ItemTag> tags) {
        SetProperty(1, tags);
    }
    public System.Collections.Generic.List<ItemFrame> GetFrames() {
        return (System.Collections.Generic.List<ItemFrame>)GetProperty(2);
    }
    public void SetFrames(System.Collections.Generic.List<ItemFrame> frames) {
        SetProperty(2, frames);
    }
}
