/*
 * Exposes a root and a list of byw items. GetItemsArray copies the list into a new array, and the
 * display name comes from StringTable5.
 */
using System.Collections.Generic;

internal sealed class ItemCollection7 : IndexedItem2 {
    private ycc root;
    private List<byw> items;
    public ycc GetRoot() {
        return this.root;
    }
    public int GetCount() {
        return this.items.Count;
    }
    public byw[] GetItemsArray() {
        return this.items.ToArray();
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetDisplayName() {
        return StringTable5.Lookup(-844788896);
    }
}
