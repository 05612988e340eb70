/// <summary>
/// CSS margin rule extending ICssRule, exposing a read-only name and style declaration under script
/// names, COM-visible.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomInterface]
[global::JsName("CSSMarginRule")]
[global::ComInterfaceKind(global::VersionLevel.Level3)]
internal interface ICssMarginRule : ICssRule
{
    [global::JsName("name")]
    string Name { get; }

    [global::JsName("style")]
    ICssStyleDeclaration StyleDeclaration { get; }
}
