/*
 * A first-in, first-out buffer backed by a list: Push appends at the end, Pop takes from the
 * front, and enumeration walks the items in the same oldest-first order.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class BufferQueue<T0> : IBuffer<T0>, IEnumerable<T0>, IEnumerable {
    internal readonly List<T0> items = new List<T0>();
    public void Push(T0 item) {
        items.Add(item);
    }
    public T0 Pop() {
        if (items.Count == 0) {
            // An empty buffer yields default(T0) instead of throwing, so a stored default value
            // and an empty buffer look the same to the caller.
            return default;
        }
        T0 result = items[0];
        items.RemoveAt(0);
        return result;
    }
    public int GetCount() {
        return items.Count;
    }
    public void Clear() {
        items.Clear();
    }
    public System.Collections.Generic.IEnumerator<T0> GetEnumerator() {
        return items.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }
}
