/// <summary>
/// String store with keyed add, lookup and removal, clearing, and position-based reads.
/// </summary>
internal interface IStringPool {
  long GetPosition();
  string GetString(long position);
  string Lookup(string key);
  void Add(string key, string value);
  void Remove(string key);
  void Clear();
}
