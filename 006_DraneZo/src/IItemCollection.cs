/*
 * Indexed, enumerable collection of IEntryCollection items with a count, lookup by position, an
 * array form, and add or remove by item or by position; it enumerates both generically and
 * non-generically.
 */
using System.Collections.Generic;
using System.Collections;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IItemCollection : System.Collections.Generic.IEnumerable<IEntryCollection>, System.Collections.IEnumerable {
    int GetCount();
    IEntryCollection this[int p0] { get; }
    IEntryCollection[] ToArray();
    void Add(IEntryCollection p0);
    void Remove(IEntryCollection p0);
    void RemoveAt(int p0);
}
