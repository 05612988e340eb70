/// <summary>
/// Exposes a single acceptNode method to COM and script, returning a short result for each node.
/// </summary>
[ComInterfaceKind(VersionLevel.Post)]
[DomInterface, JsName("NodeFilter"), System.Runtime.InteropServices.ComVisible(true)]
internal interface INodeFilter
{
[JsName("acceptNode")]
short AcceptNode(FontOptions node);
} // END interface
