/// <summary>
/// Generic access by index and to the first item, removal at an index, replacement, an enumerator,
/// a cursor and a read-only switch.
/// </summary>
internal interface ICollectionAccess<T0> : ICounterState
{
    T0 GetItem(int arg0);

    T0 GetFirst();

    INodeCollection2 GetEnumerator();

    INodeTree GetCursor();

    void SetReadOnly(bool arg0);

    T0 RemoveAt(int arg0);

    string Compare(T0 arg0, T0 arg1);

    void Replace(T0 arg0, int arg1, int arg2, T0 arg3);
}
