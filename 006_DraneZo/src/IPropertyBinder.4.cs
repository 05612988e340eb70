/// <summary>
/// Binds a property, given by name, on a target object.
/// </summary>
internal interface IPropertyBinder
{
    void BindProperty(object target, string propertyName);
}
