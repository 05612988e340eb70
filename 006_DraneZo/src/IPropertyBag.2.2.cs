/// <summary>
/// Checks for a named property and sets a property value by name.
/// </summary>
internal interface IPropertyBag
{
    bool Contains(string name);

    void Set(string name, object value);
}
