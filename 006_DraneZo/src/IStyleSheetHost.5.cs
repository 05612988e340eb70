/// <summary>
/// Exposes the styleSheets list to COM and script as a property that can only be read.
/// </summary>
[ComInterfaceKind(VersionLevel.Post)]
[Bindable, DomInterface, System.Runtime.InteropServices.ComVisible(true)]
internal interface IStyleSheetHost
{
[JsName("styleSheets")]
IStyleSheetList StyleSheets { get; }
} // END interface
