/// <summary>
/// Object-keyed property store with a replaceable context.
/// </summary>
internal interface IPropertyBag
{
    object GetProperty(object key);
    void SetProperty(object key, object value);
    xj GetContext();
    void SetContext(xj context);
}
