/*
 * Holds a list of child items and an owner for an item placed by offset and length; GetItems
 * returns the list itself, so changes a caller makes to it show up here.
 */
using System.Collections.Generic;

internal sealed class ChildCollection2 : ItemBase {
    private Owner2 owner;
    private List<ChildItem> items = new List<ChildItem>();

    internal ChildCollection2(long offset, int length)
        : base(offset, length) {
    }

    public Owner2 GetOwner() {
        return owner;
    }

    public List<ChildItem> GetItems() {
        return items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal override string Label() {
        return StringTable2.GetString2(-1499503824);
    }
}
