/// <summary>
/// Binds a property of a target object of a given Type through an IMarkupVisitor.
/// </summary>
internal interface IPropertyBinder
{
    void BindProperty(IMarkupVisitor visitor, object target, System.Type type);
}
