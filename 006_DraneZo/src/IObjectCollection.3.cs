/// <summary>
/// Variable store with generic list and pair creation returning object, lookup and removal by int
/// value, removal by index, and an optional snapshot.
/// </summary>
internal interface IObjectCollection : IVariableStore, vts
{
    object CreateList<T>();
    object GetPair<TKey, TValue>() where TKey : notnull;
    int IndexOf(int value);
    bool Contains(int value);
    bool Remove(int value);
    void RemoveAt(int index);
    object? Snapshot();
}
