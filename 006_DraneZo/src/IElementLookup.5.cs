/// <summary>
/// Exposes getElementById under that exact name, returning an Element2 for a string id, and marks
/// the interface ComVisible.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Dom]
[JsAccess(JsExposureKind.Exposed)]
internal interface IElementLookup
{
	[CssName("getElementById")]
	[xso]
	Element2 getElementById(string id);
}
