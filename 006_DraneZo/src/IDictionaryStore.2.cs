/// <summary>
/// Store of way values keyed by string that can also be enumerated as key/value pairs. Add returns
/// a way, TryGet returns a bool with the value as an out parameter, and Values enumerates the
/// values alone.
/// </summary>
internal interface IDictionaryStore : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, global::way>>, System.Collections.IEnumerable
{
    global::way Add(string p0, global::way p1);

    void Remove(string p0);

    global::way Get(string p0);

    global::System.Boolean TryGet(string p0, out global::way p1);

    global::System.Int32 Count();

    System.Collections.Generic.IEnumerable<global::way> Values();
}
