/// <summary>
/// Exposes the DOM ChildNode remove method to scripts under the binding name remove.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[BindingName("ChildNode")]
[Scriptable]
[ElementType(ElementKind.Interface)]
internal interface ChildNode
{
    [BindingName("remove")]
    void remove();
}
