/// <summary>
/// CSS style rule extending ICssRule with read-only selectorText and style declaration, COM-visible
/// and given script names through JsName.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomInterface]
[global::JsName("CSSStyleRule")]
[global::ComInterfaceKind(global::VersionLevel.Level3)]
internal interface ICssStyleRule : ICssRule
{
    [global::JsName("selectorText")]
    string SelectorText { get; }

    [global::JsName("style")]
    ICssStyleDeclaration StyleDeclaration { get; }
}
