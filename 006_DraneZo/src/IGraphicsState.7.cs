/*
 * Cloneable, resettable, disposable graphics state with get and set pairs for fill style, text
 * state, line width, matrix, clip path, dash array and phase, miter limit, flatness, smoothness,
 * blend mode, color space, stroke and fill colors, text and symbol fonts, shading and a smoothed
 * flag.
 */
using System;

internal interface IGraphicsState : IHandleCopy, IResettable, ICloneable, IDisposable
{
	/// <summary>
	/// GetStrokeStyle is the one state getter without a matching setter.
	/// </summary>
	ITransformMatrix GetStrokeStyle();

	RenderingIntent2 GetFillStyle();

	void SetFillStyle(RenderingIntent2 value);

	BlendMode2 GetTextState();

	void SetTextState(BlendMode2 value);

	double GetLineWidth();

	void SetLineWidth(double value);

	MatrixValue GetMatrix();

	void SetMatrix(MatrixValue value);

	ClipRegion GetClipPath();

	void SetClipPath(ClipRegion value);

	float[] GetDashArray();

	void SetDashArray(float[] value);

	float GetDashPhase();

	void SetDashPhase(float value);

	float GetMiterLimit();

	void SetMiterLimit(float value);

	float GetFlatness();

	void SetFlatness(float value);

	float GetSmoothness();

	void SetSmoothness(float value);

	IAttachable GetBlendMode();

	void SetBlendMode(IAttachable value);

	IPathBuilder4 GetColorSpace();

	void SetColorSpace(IPathBuilder4 value);

	ColorValue GetStrokeColor();

	void SetStrokeColor(ColorValue value);

	ColorValue GetFillColor();

	void SetFillColor(ColorValue value);

	ILayoutSettingsProvider GetTextFont();

	void SetTextFont(ILayoutSettingsProvider value);

	ILayoutSettingsProvider GetSymbolFont();

	void SetSymbolFont(ILayoutSettingsProvider value);

	IStateSource GetShading();

	void SetShading(IStateSource value);

	bool IsSmoothed();

	void SetSmoothed(bool value);

	void Reset();
}
