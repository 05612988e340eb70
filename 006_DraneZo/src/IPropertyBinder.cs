/// <summary>
/// Binds a target object using a wbk binding.
/// </summary>
internal interface IPropertyBinder
{
    void Bind(object target, wbk binding);
}
