/// <summary>
/// COM-visible, scriptable interface exposing a read-only owning element under the script name
/// ownerElement.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[InteropMarker]
[Priority(PriorityLevel.High)]
internal interface IAttrNode {
    [DomName("ownerElement")]
    Element6 OwnerElement2 {
        get;
    }

}
