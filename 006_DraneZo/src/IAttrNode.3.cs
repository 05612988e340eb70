/// <summary>
/// Script-visible interface that exposes an attribute node's owner element under the script name
/// ownerElement.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Scriptable]
[ElementType(ElementKind.Interface)]
interface IAttrNode {
  [BindingName("ownerElement")] DomElement OwnerElement { get; }
}
