/// <summary>
/// Returns a style sheet canvas, with an overload that takes another canvas.
/// </summary>
[JsAccess(JsExposureKind.Internal)]
internal interface IStyleSheetCollection
{
	IGraphicsCanvas4 GetStyleSheet();

	IGraphicsCanvas4 GetStyleSheet(IGraphicsCanvas4 A_0);
}
