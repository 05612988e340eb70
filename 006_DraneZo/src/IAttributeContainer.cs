/// <summary>
/// Declares a named node holding an object-keyed attribute dictionary that can be read or replaced
/// whole, or read and written one key at a time.
/// </summary>
internal interface IAttributeContainer {
    string GetName();

    IAttributeNode GetChildNode();

    void SetAttributes(System.Collections.Generic.Dictionary<object, object> attributes);

    void SetValue(object key, object value);

    System.Collections.Generic.Dictionary<object, object> GetAttributes();

    object GetValue(object key);
}
