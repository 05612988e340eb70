/// <summary>
/// DOM-style host exposing a read-only style sheet collection under the CssName styleSheets.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[Dom]
[JsAccess(JsExposureKind.Full)]
internal interface IStyleSheetHost
{
	[CssName("styleSheets")]
	IStyleSheetCollection2 StyleSheets
	{
		get;
	}
}
