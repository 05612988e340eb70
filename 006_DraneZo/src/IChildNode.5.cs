/// <summary>
/// DOM-style interface whose RemoveFromParent method is given the name remove through CssName, with
/// full JsAccess exposure.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[CssName("ChildNode")]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface IChildNode
{
    [CssName("remove")]
    void RemoveFromParent();
}
