using System.Collections.Generic;

/// <summary>
/// Abstract writer for struct keys that adds a bare key, a key with one string-object pair, or a
/// key with an array of pairs.
/// </summary>
internal abstract class PairWriter<T0> : NamedSource where T0 : struct
{
    public abstract void Add(T0 p0);
    public abstract void AddPair(T0 p0, KeyValuePair<string, object> p1);
    public abstract void AddPairs(T0 p0, KeyValuePair<string, object>[] p1);
}
