/*
 * Cloneable, disposable text state with getter and setter pairs for character and word spacing,
 * horizontal scale, font, font size, rendering mode, leading and rise, plus a free tag object.
 * Text and line matrices have getters only, and MultiplyTextMatrix takes a matrix and returns an
 * IMatrix.
 */
using System;

internal interface ITextState : IClonableResource, ILogHandlerSource, ICloneable, IDisposable
{
	double GetCharSpacing();

	void SetCharSpacing(double value);

	double GetWordSpacing();

	void SetWordSpacing(double value);

	double GetHorizontalScale();

	void SetHorizontalScale(double value);

	IElementProperties GetFont();

	void SetFont(IElementProperties font);

	double GetFontSize();

	void SetFontSize(double value);

	DraneZo.Text.TextRenderingMode GetRenderingMode();

	void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);

	double GetLeading();

	void SetLeading(double value);

	double GetRise();

	void SetRise(double value);

	IMatrix GetTextMatrix();

	IMatrix GetLineMatrix();

	object GetTag();

	void SetTag(object tag);

	IMatrix MultiplyTextMatrix(IMatrix matrix);
}
