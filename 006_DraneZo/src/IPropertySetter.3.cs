/// <summary>
/// Assigns a property on a target object from a string value.
/// </summary>
internal interface IPropertySetter
{
    void SetProperty(object target, string value);
}
