/*
 * Describes a disposable session over page drawing state, marked JsAccess Hidden. It gives first
 * and last RenderQuality values. Beginning or ending a page with an IContentScope2 returns an
 * IDisposableHandle. It also reads edges, size, colors, alpha, matrices, text spacing and scaling,
 * dash data, miter limit, rise, leading, offset, tints and shading, plus path, clip, pattern,
 * graphics state and soft mask as CssValue2 values.
 */
using System;

[JsAccess(JsExposureKind.Hidden)]
internal interface IPageSession : IDisposable
{
	RenderQuality GetFirstPage();

	RenderQuality GetLastPage();

	IDisposableHandle EndPage(IContentScope2 resources);

	IDisposableHandle BeginPage(IContentScope2 resources);

	IGraphicsMatrix GetState();

	zsr GetRight();

	zsr GetLeft();

	spc GetLineStyle();

	float GetMiterLimit();

	bbx GetDash();

	zsr GetFillColor();

	float[] GetDashArray();

	zsr GetBottom();

	zsr GetTop();

	zsr GetWidth();

	zsr GetHeight();

	zsr GetStrokeColor();

	zsr GetAlpha();

	zsr GetMatrix();

	zsr GetFontSize();

	zsr GetCharSpacing();

	zsr GetWordSpacing();

	zsr GetHorizontalScale();

	CssValue2 GetPath();

	zsr GetTextMatrix();

	float GetRise();

	float GetLeading();

	float GetOffset();

	CssValue2 GetClipPath();

	kaj GetTint();

	kaj GetStrokeTint();

	kaj GetFillTint();

	CssValue2 GetTransform();

	pel GetShading();

	CssValue2 GetPattern();

	CssValue2 GetGraphicsState();

	CssValue2 GetSoftMask();
}
