/// <summary>
/// String-keyed store of zzr values. Set returns a zzr, Get and TryGet read, and Remove deletes. It
/// enumerates key and value pairs, or only the values, and reports a count.
/// </summary>
internal interface IDictionaryStore : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<global::System.String, global::zzr>>, System.Collections.IEnumerable {
  zzr Set(global::System.String key, global::zzr value);
  void Remove(string key);
  zzr Get(string key);
  bool TryGet(global::System.String key, out global::zzr value);
  int GetCount();
  global::System.Collections.Generic.IEnumerable<global::zzr> GetValues();
}
