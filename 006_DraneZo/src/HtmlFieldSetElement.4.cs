/// <summary>
/// A sealed, COM-visible element type exposed under the DOM name HTMLFieldSetElement that holds one
/// private ywr field.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Exposed]
[DomName("HTMLFieldSetElement")]
[RemoteAccess(AccessFlags.Read)]
internal sealed class HtmlFieldSetElement : rxx {
    private ywr elements;
}
