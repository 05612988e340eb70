/*
 * Disposable read-side view of drawing state: fill and stroke styles, colors for many roles, font,
 * line width, blending, shadows, dashing, alpha, matrices, gradient points, clip region, and path
 * and image data.
 */
using System;

internal interface IDrawingContext3 : IDisposable
{
	Brush2 GetFillStyle();

	Brush2 GetStrokeStyle();

	/// <summary>
	/// Both gradient factories take an IStateStack and return the gradient as an IHasType.
	/// </summary>
	IHasType CreateLinearGradient(IStateStack state);

	IHasType CreateRadialGradient(IStateStack state);

	ITransformState GetTransform();

	coj GetStrokeColor();

	coj GetFillColor();

	xna GetFont();

	float GetLineWidth();

	ueg GetBlendMode();

	coj GetShadowColor();

	float[] GetDashPattern();

	coj GetTextColor();

	coj GetClearColor();

	coj GetBackgroundColor();

	coj GetBorderColor();

	coj GetOutlineColor();

	coj GetSelectionColor();

	coj GetGridColor();

	coj GetHighlightColor();

	coj GetHoverColor();

	coj GetFocusColor();

	coj GetDisabledColor();

	CssValue GetTransformMatrix();

	coj GetShadowColorAlt();

	float GetShadowBlur();

	float GetMiterLimit();

	float GetAlpha();

	/// <summary>
	/// The forward and inverse matrices are both returned as CssValue.
	/// </summary>
	CssValue GetInverseMatrix();

	ScriptBlockNode GetStartPoint();

	ScriptBlockNode GetEndPoint();

	ScriptBlockNode GetCenterPoint();

	CssValue GetClipRegion();

	CssValueList GetImageData();

	CssValue GetPathData();

	CssValue GetPathOffset();

	CssValue GetPathScale();

	bzp GetPattern();
}
