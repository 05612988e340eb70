using System.Collections.Generic;

/// <summary>
/// An enumerable set with Add and Remove. No count or lookup is exposed.
/// </summary>
internal interface IItemSet<T0> : System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable {
    void Add(T0 item);

    void Remove(T0 item);
}
