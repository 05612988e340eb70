/// <summary>
/// Collection keyed by int with index lookup, containment, removal, insertion, a current item and
/// generic accessors.
/// </summary>
internal interface IKeyedCollection : fnt, IExpressionEvaluator
{
    object GetTypedItem<T>();
    object GetKeyValue<TKey, TValue>();
    int GetIndex(int p0);
    bool Contains(int p0);
    bool Remove(int p0);
    void Insert(int p0);
    object GetCurrent();
}
