/*
 * Cloneable, disposable text state that extends IDocumentStream and IHandlerRegistry2. Character
 * spacing, word spacing, leading, horizontal scale, rise and font size are double get/set pairs,
 * and the rendering mode has its own get/set pair. Fill color is a read-write IPdfElement, while
 * stroke and text colors are read-only IMatrix2D values. It also holds an object tag and maps one
 * IMatrix2D to another with Convert.
 */
using System;
using DraneZo.Text;

internal interface ITextState : IDocumentStream, IHandlerRegistry2, System.ICloneable, IDisposable
{
	double GetCharSpacing();

	void SetCharSpacing(double p0);

	double GetWordSpacing();

	void SetWordSpacing(double p0);

	double GetLeading();

	void SetLeading(double p0);

	IPdfElement GetFillColor();

	void SetFillColor(IPdfElement p0);

	double GetHorizontalScale();

	void SetHorizontalScale(double p0);

	TextRenderingMode GetRenderingMode();

	void SetRenderingMode(TextRenderingMode p0);

	double GetFontSize();

	void SetFontSize(double p0);

	double GetRise();

	void SetRise(double p0);

	IMatrix2D GetStrokeColor();

	IMatrix2D GetTextColor();

	object GetTag();

	void SetTag(object p0);

	IMatrix2D Convert(IMatrix2D p0);
}
