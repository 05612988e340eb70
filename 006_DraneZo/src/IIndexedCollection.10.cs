/// <summary>
/// Looks items up by name, tests for them and removes them, and resolves generic values.
/// </summary>
internal interface IIndexedCollection : fnt, IExpressionEvaluator
{
    object ResolveValue<T>();
    object ResolveMap<TKey, TValue>();
    int IndexOf(string name);
    void RemoveAt(int index);
    bool Contains(string name);
    object GetItem();
}
