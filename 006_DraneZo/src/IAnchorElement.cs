/// <summary>
/// COM-visible interface with one read-only Href, given the script name href, that returns an
/// SvgResult.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomInterface]
[global::Bindable]
[global::ComInterfaceKind(global::VersionLevel.Level3)]
internal interface IAnchorElement
{
    [global::JsName("href")]
    SvgResult Href { get; }
}
