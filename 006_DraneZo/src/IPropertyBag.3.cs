/// <summary>
/// Object-keyed property store with a settable IRootSource context.
/// </summary>
internal interface IPropertyBag
{
    object GetProperty(object key);
    void SetProperty(object key, object value);
    IRootSource GetContext();
    void SetContext(IRootSource context);
}
