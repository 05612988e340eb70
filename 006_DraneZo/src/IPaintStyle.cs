/*
 * Disposable source of paint settings: fill and stroke brushes, pattern setters that take a
 * resource session, a path builder, clip path, opacity, blend mode, dash array, line width, miter
 * limit and flatness, plus many named colour getters and several sets of gradient stops.
 */
using System;

internal interface IPaintStyle : IDisposable
{
	FillRule3 GetFillBrush();
	FillRule3 GetStrokeBrush();
	IPaint SetFillPattern(IResourceSession session);
	IPaint SetStrokePattern(IResourceSession session);
	IPathBuilder4 GetPathBuilder();
	Quantity2 GetShadowColor();
	Quantity2 GetHighlightColor();
	BorderStyle4 GetClipPath();
	float GetOpacity();
	Alignment5 GetBlendMode();
	Quantity2 GetBackdropColor();
	float[] GetDashArray();
	Quantity2 GetEdgeColor();
	Quantity2 GetSurfaceColor();
	Quantity2 GetAccentColor();
	Quantity2 GetBorderColor();
	Quantity2 GetFocusColor();
	Quantity2 GetHoverColor();
	Quantity2 GetPressedColor();
	Quantity2 GetActiveColor();
	Quantity2 GetSelectedColor();
	Quantity2 GetCheckedColor();
	Quantity2 GetLinkColor();
	CssValue3 GetGradientStops();
	Quantity2 GetTextColor();
	float GetLineWidth();
	float GetMiterLimit();
	float GetFlatness();
	CssValue3 GetGradientAxis();
	SvgMarkerElement GetPatternMatrix();
	/// <summary>
	/// The pattern, inverse and scale matrix getters all share the SvgMarkerElement return type.
	/// </summary>
	SvgMarkerElement GetInverseMatrix();
	SvgMarkerElement GetScaleMatrix();
	CssValue3 GetRadialStops();
	CssValueList GetShadingType();
	CssValue3 GetLinearStops();
	CssValue3 GetSweepStops();
	CssValue3 GetConicStops();
	CssValue3 GetCoonsStops();
	CssValue3 GetTensorStops();
	DecorationFlags GetFunctionSet();
}
