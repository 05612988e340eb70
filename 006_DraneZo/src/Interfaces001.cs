/// <summary>
/// Script-visible CSSRule with a numeric type, settable cssText and links to its parent sheet and
/// parent rule, and IHasSheet exposes a StyleSheet.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[DomInterface]
[JsName("CSSRule")]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface ICssRule
{
    [JsName("type")]
    short Type { get; }

    [JsName("cssText")]
    string CssText { get; set; }

    [JsName("parentStyleSheet")]
    CSSStyleSheet ParentStyleSheet { get; }

    [JsName("parentRule")]
    ICssRule ParentRule { get; }
}

[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IHasSheet
{

    StyleSheet Sheet { get; }
}
