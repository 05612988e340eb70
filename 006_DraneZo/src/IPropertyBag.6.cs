/// <summary>
/// Named bag of object-keyed properties with an IEncoding owner. Properties can be read or written
/// one at a time or replaced as a whole Dictionary.
/// </summary>
internal interface IPropertyBag
{
    string GetName();

    IEncoding GetOwner();

    void SetProperties(System.Collections.Generic.Dictionary<object, object> properties);

    void SetProperty(object key, object value);

    System.Collections.Generic.Dictionary<object, object> GetProperties();

    object GetProperty(object key);
}
