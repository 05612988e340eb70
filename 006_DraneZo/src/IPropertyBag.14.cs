/// <summary>
/// Named, scoped bag of object-keyed values, replaceable as a whole Dictionary or set and read one
/// key at a time.
/// </summary>
internal interface IPropertyBag
{
    string GetName();

    PropertyScope GetScope();

    void SetProperties(System.Collections.Generic.Dictionary<object, object> properties);

    void SetValue(object key, object value);

    System.Collections.Generic.Dictionary<object, object> GetProperties();

    object GetValue(object key);
}
