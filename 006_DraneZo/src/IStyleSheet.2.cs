/*
 * Cloneable, disposable graphics state. It holds stroke, font, clip, shadow, dash, line width,
 * miter, scale, rotation, fill, gradient, pattern, mask, filter, effect, margin and visibility,
 * and each can be read and set.
 */
using System.Drawing;

/// <summary>
/// It also registers message handlers and acts as a range cursor.
/// </summary>
internal interface IStyleSheet : IRangeCursor, IHandlerRegistry, System.ICloneable, System.IDisposable
{
	IMatrixTransform Transform();
	RenderingIntent2 Stroke();
	void Stroke(RenderingIntent2 stroke);
	BlendMode4 Font();
	void Font(BlendMode4 font);
	double Opacity();
	void Opacity(double opacity);
	LineCap3 Clip();
	void Clip(LineCap3 clip);
	ShadowEffect Shadow();
	void Shadow(ShadowEffect shadow);
	/// <summary>
	/// The dash pattern is a plain float array.
	/// </summary>
	float[] DashPattern();
	void DashPattern(float[] pattern);
	float LineWidth();
	void LineWidth(float width);
	float MiterLimit();
	void MiterLimit(float limit);
	float Scale();
	void Scale(float scale);
	float Rotation();
	void Rotation(float rotation);
	ColorValue FillColor();
	void FillColor(ColorValue color);
	IPathContext Gradient();
	void Gradient(IPathContext gradient);
	ITypedValue Pattern();
	void Pattern(ITypedValue pattern);
	ITypedValue Mask();
	void Mask(ITypedValue mask);
	IBufferOperations Filter();
	void Filter(IBufferOperations filter);
	IBufferOperations Effect();
	void Effect(IBufferOperations effect);
	INullableFlags Margin();
	void Margin(INullableFlags margin);
	bool Visible();
	void Visible(bool visible);
	/// <summary>
	/// Reset takes no arguments, unlike the individual setters.
	/// </summary>
	void Reset();
}
