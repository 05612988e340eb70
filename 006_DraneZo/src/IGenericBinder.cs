/// <summary>
/// Binder contract resolving by one type or by a key and value type pair, with lookup by name,
/// removal by index and a current value.
/// </summary>
internal interface IGenericBinder : IFactoryBase, IValueReader2
{
    object Resolve<T>();
    object ResolveMap<TKey, TValue>();
    int IndexOf(string name);
    void Remove(int index);
    bool Contains(string name);
    object GetValue();
}
