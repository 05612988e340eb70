/// <summary>
/// Presents an ItemList of script objects as an array-like script object. Its prototype is the
/// realm's array prototype, and the Length key is answered from the list count. Other keys fall
/// back to the base lookup, the list members forward straight to the list, and the realm's view
/// factory builds further views over this instance.
/// </summary>
internal sealed class ItemView : ItemViewBase {
    internal readonly ItemList<IScriptObject> items;

    public ItemView(Host host, ItemList<IScriptObject> list) : base(host) {
        items = list;
        Prototype = Context.GetRealm().GetIntrinsics().GetArrayConstructor().GetPrototypeObject();
    }

    internal int GetCount() {
        return items.GetCount();
    }

    internal IScriptObject this[int index] {
        get {
            // Indexes at or past the end yield null rather than throwing.
            if (index < items.Items.Count) {
                return items.Items[index];
            }
            return null;
        }
    }

    public override FoundItem FindEntry(IScriptObject key) {
        // Length is built from the live count each time, with kind AllForbidden, so it follows
        // every add or remove without being stored.
        if (CommonKeys.Length.Equals(key)) {
            return new FoundItem(items.GetCount(), ItemKind.AllForbidden);
        }
        return base.FindEntry(key);
    }

    protected override bool TryFindEntry(IScriptObject key, out FoundItem item) {
        if (CommonKeys.Length.Equals(key)) {
            item = new FoundItem(items.GetCount(), ItemKind.AllForbidden);
            return true;
        }
        return base.TryFindEntry(key, out item);
    }

    internal void AddItem(IScriptObject item) {
        items.Add(item);
    }

    internal void RemoveItem(IScriptObject item) {
        items.Remove(item);
    }

    internal void ClearItems() {
        items.Clear();
    }

    internal bool ContainsItem(IScriptObject item) {
        return items.Contains(item);
    }

    internal bool TryRemoveItem(IScriptObject item) {
        return items.Remove(item);
    }

    internal void NotifyItems(IMerger merger, IScriptObject target) {
        // One rented three-slot array serves every item: slot 2 holds this view, slots 0 and 1
        // both hold the current item, so Combine sees the same array overwritten between calls.
        IScriptObject[] arguments = Context.ArgumentPool.Rent(3);
        arguments[2] = this;
        int index = 0;
        // Count is reread on each pass, so items added during Combine are visited too.
        while (index < items.Items.Count) {
            IScriptObject item = items.Items[index];
            arguments[0] = item;
            arguments[1] = item;
            merger.Combine(target, arguments);
            index++;
        }
        Context.ArgumentPool.Return(arguments);
    }

    internal ItemViewBase GetPrimaryView() {
        ViewFactory factory = Context.GetRealm().GetIntrinsics().GetViewFactory();
        return factory.CreatePrimary(this);
    }

    internal ItemViewBase GetSecondaryView() {
        ViewFactory factory = Context.GetRealm().GetIntrinsics().GetViewFactory();
        return factory.CreateSecondary(this);
    }
}
