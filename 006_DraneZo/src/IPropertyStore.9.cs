/// <summary>
/// Object-keyed property bag paired with an IHasContent schema that can be replaced.
/// </summary>
interface IPropertyStore
{
    object GetProperty(object key);

    void SetProperty(object key, object value);

    IHasContent GetSchema();

    void SetSchema(IHasContent schema);
}
