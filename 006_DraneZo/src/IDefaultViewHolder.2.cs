/// <summary>
/// A document holder that also exposes defaultView, which is itself an IDocumentHolder.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface IDefaultViewHolder : IDocumentHolder
{
	[CssName("defaultView")]
	IDocumentHolder DefaultView { get; }
}
