/// <summary>
/// An enumerable stack contract in which Push adds an item and Pop returns one.
/// </summary>
internal interface IItemStack<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable {
    void Push(T item);
    T Pop();
}
