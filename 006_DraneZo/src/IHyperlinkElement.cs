/// <summary>
/// Scriptable, COM-visible element exposing a read-only href as an SvgAnimatedString.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ScriptableAttribute]
[BrowserApiAttribute]
[ScopeAttribute((ElementKind)3)]
internal interface IHyperlinkElement {
    [TagAttribute("href")]
    SvgAnimatedString Href2 {
        get;
    }

}
