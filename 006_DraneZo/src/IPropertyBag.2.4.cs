/// <summary>
/// Property bag keyed by object, with name and descriptor getters, single and bulk setters, and
/// getters for one value or the whole dictionary.
/// </summary>
internal interface IPropertyBag
{
    string GetName();
    eld GetDescriptor();
    void SetProperties(System.Collections.Generic.Dictionary<object, object> p0);
    void SetProperty(object p0, object p1);
    System.Collections.Generic.Dictionary<object, object> GetProperties();
    object GetProperty(object p0);
}
