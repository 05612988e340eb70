/// <summary>
/// A stack built on List, with the end of the list as the top. On an empty stack, Pop and Peek
/// throw ArgumentOutOfRangeException from the list indexer.
/// </summary>
internal sealed class ObjectStack<T> : global::System.Collections.Generic.List<T> {
    public void Push(T item) {
        base.Add(item);
    }
    public T Pop() {
        T item = base[base.Count - 1];
        RemoveAt(base.Count - 1);
        return item;
    }
    public T Peek() {
        return base[base.Count - 1];
    }
}
