/*
 * An ordered list of NamedValue3 entries with index access and linear lookups. FindByCode and
 * FindByName return the first match in insertion order, so later duplicates are never found, and
 * they return null when nothing matches. AnyEnabled and CountEnabled both test HasValidName: the
 * first stops at the first hit, and the second scans every entry.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ItemCollection19 {
    private readonly List<NamedValue3> items = new List<NamedValue3>();
    [IndexerName("Item")]
    public NamedValue3 this[int index] {
        get {
            return items[index];
        }
        set {
            // The setter replaces an entry in place. Both accessors throw
            // ArgumentOutOfRangeException outside the range 0 to count-1.
            items[index] = value;
        }
    }
    public int GetCount() {
        return items.Count;
    }
    public void Add(NamedValue3 item) {
        items.Add(item);
    }
    public NamedValue3 FindByCode(int code) {
        for (int i = 0; i < items.Count; i++) {
            if (this[i].cwos == code) {
                return this[i];
            }
        }
        return null;
    }
    public NamedValue3 FindByName(string name) {
        for (int i = 0; i < items.Count; i++) {
            if (this[i].cwot == name) {
                return this[i];
            }
        }
        return null;
    }
    public bool AnyEnabled() {
        for (int i = 0; i < items.Count; i++) {
            if (this[i].HasValidName()) {
                return true;
            }
        }
        return false;
    }
    public int CountEnabled() {
        int count = 0;
        for (int i = 0; i < items.Count; i++) {
            if (this[i].HasValidName()) {
                count++;
            }
        }
        return count;
    }
}
