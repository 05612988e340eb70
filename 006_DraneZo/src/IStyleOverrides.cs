/// <summary>
/// Exposes to script, in window and worker contexts, a lookup of override style declarations for an
/// element and pseudo-element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[global::ComVisibleAttribute]
[DomAttribute]
[JsAccess(JsExposureKind.Window | JsExposureKind.Worker)]
internal interface IStyleOverrides : IStyleSheetHost
{
    [CssName("getOverrideStyle")]
    ICssDeclaration GetOverrideStyle(Element2 elt, string pseudoElt);
}
