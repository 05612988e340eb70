/// <summary>
/// Describes a script collection looked up by string key or by position, whose generic getters
/// return untyped objects.
/// </summary>
internal interface IScriptCollection : IProxyBase, IScriptValues
{
    object GetList<T>();
    object GetPair<TKey, TValue>();
    int IndexOf(string key);
    void RemoveAt(int index);
    bool ContainsKey(string key);
    object GetDefault();
}
