/// <summary>
/// Named property store with object keys. Its whole contents can be saved to or loaded from a
/// dictionary.
/// </summary>
internal interface IPropertyBag3 {
    string GetName();
    ColorValue4 GetOwner();
    void LoadState(System.Collections.Generic.Dictionary<object, object> state);
    void SetValue(object key, object value);
    System.Collections.Generic.Dictionary<object, object> SaveState();
    object GetValue(object key);
}
