/// <summary>
/// Exposes WebStorage to script as seven methods that receive a raw argument array. Except for
/// Clear, each method reads its key, and for writes also its value, by casting ToObject results to
/// string. It then forwards to the matching WebStorage call. Three of the methods return a wrapped
/// result and the other four return nothing.
/// </summary>
internal sealed class WebStorageBinding : ElementBinding<WebStorage> {
  public WebStorageBinding(BindingContext context) : base(context) {
  }
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetTypeName() {
    return StringTable.GetString(-880895378);
  }
  protected override void RegisterMembers(AttributeRegistry<WebStorage>.Builder builder) {
    builder.AddMethod(StringTable.GetString(-880895372), new System.Action<WebStorage, ScriptValue2[]>(SetItem));
    builder.AddMethod(StringTable.GetString(-880895421), new System.Action<WebStorage, ScriptValue2[]>(RemoveItem));
    builder.AddMethod(StringTable.GetString(-881081308), new System.Func<WebStorage, ScriptValue2[], ScriptValue2>(GetItem));
    builder.AddMethod(StringTable.GetString(-880895394), new System.Func<WebStorage, ScriptValue2[], ScriptValue2>((WebStorage storage, ScriptValue2[] arguments) => {
      // The list returned by FindItems is wrapped as a whole, without converting its items one by
      // one.
      string key = (string)arguments[0].ToObject();
      System.Collections.Generic.List<string> items = storage.FindItems(key);
      return WrapValue(items);
    }));
    builder.AddMethod(StringTable.GetString(-880895443), new System.Func<WebStorage, ScriptValue2[], ScriptValue2>(HasItem));
    builder.AddMethod(StringTable.GetString(-880895449), new System.Action<WebStorage, ScriptValue2[]>(UpdateItem));
    builder.AddMethod(StringTable.GetString(-880895439), new System.Action<WebStorage, ScriptValue2[]>(Clear));
  }
  private void SetItem(WebStorage storage, ScriptValue2[] arguments) {
    // A call with fewer than two arguments throws IndexOutOfRangeException. An argument object
    // that is not a string throws InvalidCastException, while a null object casts to a null
    // string.
    string key = (string)arguments[0].ToObject();
    string value = (string)arguments[1].ToObject();
    storage.SetItem(key, value);
  }
  private void RemoveItem(WebStorage storage, ScriptValue2[] arguments) {
    string key = (string)arguments[0].ToObject();
    storage.RemoveItem(key);
  }
  private ScriptValue2 GetItem(WebStorage storage, ScriptValue2[] arguments) {
    string key = (string)arguments[0].ToObject();
    string value = storage.GetItem(key);
    // The string from storage is wrapped as is, including when it is null.
    return WrapValue(value);
  }
  private ScriptValue2 HasItem(WebStorage storage, ScriptValue2[] arguments) {
    string key = (string)arguments[0].ToObject();
    bool found = storage.HasItem(key);
    // The bool is boxed before wrapping, in the same way FloatAnimatedBinding boxes floats.
    return WrapValue((object)found);
  }
  private void UpdateItem(WebStorage storage, ScriptValue2[] arguments) {
    string key = (string)arguments[0].ToObject();
    string value = (string)arguments[1].ToObject();
    // UpdateItem uses the same two-argument layout as SetItem: the key first, then the value.
    storage.UpdateItem(key, value);
  }
  private void Clear(WebStorage storage, ScriptValue2[] arguments) {
    // The argument array is ignored, so any arguments passed from script have no effect.
    storage.Clear();
  }
}
