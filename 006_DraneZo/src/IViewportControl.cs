/// <summary>
/// COM-visible viewport setting exposing zoomAndPan as a readable and writable ushort under its
/// script name.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::DomInterface]
[global::Bindable]
[global::ComInterfaceKind(global::VersionLevel.Level3)]
internal interface IViewportControl
{
    [global::JsName("zoomAndPan")]
    ushort ZoomAndPan { get; set; }
}
