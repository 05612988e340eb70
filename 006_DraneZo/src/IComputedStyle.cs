/// <summary>
/// Gives read access to a resolved set of style values used when placing and painting text.
/// Box-edge values such as margins, padding, borders and offset come back as GlyphResult. Colors
/// come back as ColorValue, and font family, style and weight as FontAttribute. Text can be
/// measured or shown within a resource scope, and each call returns an IResolvedType. The object is
/// disposable, so whoever holds it should dispose it when finished.
/// </summary>
internal interface IComputedStyle : System.IDisposable
{
	PointCoordinate GetStartPoint();
	PointCoordinate GetEndPoint();
	IResolvedType MeasureText(IResourceScope scope);
	IResolvedType ShowText(IResourceScope scope);
	Spacing GetSpacing();
	GlyphResult GetLeftMargin();
	GlyphResult GetRightMargin();
	LineSpacingValue GetLineSpacing();
	float GetWordSpacing();
	AlignmentValue GetTextAlignment();
	GlyphResult GetTopMargin();
	float[] GetDashArray();
	GlyphResult GetBottomMargin();
	GlyphResult GetPaddingLeft();
	GlyphResult GetPaddingRight();
	GlyphResult GetPaddingTop();
	GlyphResult GetPaddingBottom();
	GlyphResult GetBorderLeft();
	GlyphResult GetBorderRight();
	GlyphResult GetBorderTop();
	GlyphResult GetBorderBottom();
	GlyphResult GetMarginWidth();
	GlyphResult GetMarginHeight();
	ColorValue GetColor();
	GlyphResult GetOffset();
	float GetScaleX();
	float GetScaleY();
	float GetRotation();
	ColorValue GetStrokeColor();
	FontAttribute GetFontFamily();
	FontAttribute GetFontStyle();
	FontAttribute GetFontWeight();
	ColorValue GetFillColor();
	DecorationValue GetTextDecoration();
	ColorValue GetBackgroundColor();
	ColorValue GetForegroundColor();
	ColorValue GetHighlightColor();
	ColorValue GetOutlineColor();
	ColorValue GetBorderColor();
	Canvas GetLayer();
}
