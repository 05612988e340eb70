/// <summary>
/// String-keyed map of aacf values, enumerable as key/value pairs. It supports add, remove, get,
/// try-get, count and enumeration of values, and Add returns an aacf.
/// </summary>
internal interface IResourceMap : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, aacf>>, System.Collections.IEnumerable
{
    aacf Add(string key, aacf value);
    void Remove(string key);
    aacf Get(string key);
    bool TryGetValue(string key, out aacf value);
    int GetCount();
    System.Collections.Generic.IEnumerable<aacf> GetValues();
}
