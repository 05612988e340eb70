/// <summary>
/// Lookup contract with generic item and pair accessors and queries by name.
/// </summary>
internal interface IRegistry : IValueReader, axh
{
    object GetItem<T>();
    object GetPair<TKey, TValue>();
    int Lookup(string name);
    void SetIndex(int index);
    bool Contains(string name);
    object GetValue();
}
