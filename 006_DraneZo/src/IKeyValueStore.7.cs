/// <summary>
/// String-keyed store with a membership test and value assignment.
/// </summary>
internal interface IKeyValueStore {
  bool ContainsKey(string key);
  void SetValue(string key, object value);
}
