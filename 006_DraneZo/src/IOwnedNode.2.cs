/// <summary>
/// COM and script visible node exposing its owning element as ownerElement.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IOwnedNode
{

    [JsName("ownerElement")]
    Element4 OwnerElement { get; }
}
