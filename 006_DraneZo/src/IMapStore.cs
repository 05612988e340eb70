/// <summary>
/// Maps keys to value references with put, get and a containment check, and also gives an IStore.
/// </summary>
internal interface IMapStore
{
    IStore GetStore();
    void Put(IKey key, IValueRef value);
    bool ContainsKey(IKey key);
    IValueRef Get(IKey key);
}
