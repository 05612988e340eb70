/*
 * Defines a cloneable, disposable text state. Font, font size, character and word spacing,
 * horizontal scaling, rendering mode, leading and rise each have a getter and a setter. The text
 * and line matrices can only be read. An untyped tag can be read and set, and Transform maps one
 * IMatrix to another.
 */
using System;

internal interface ITextGraphicsState : IBufferView, IPaintable, System.ICloneable, System.IDisposable
{
    double GetFontSize();
    void SetFontSize(double size);
    double GetCharSpacing();
    void SetCharSpacing(double spacing);
    double GetWordSpacing();
    void SetWordSpacing(double spacing);
    IFontFace2 GetFont();
    void SetFont(IFontFace2 font);
    double GetHorizontalScaling();
    void SetHorizontalScaling(double scaling);
    DraneZo.Text.TextRenderingMode GetRenderingMode();
    void SetRenderingMode(DraneZo.Text.TextRenderingMode mode);
    double GetLeading();
    void SetLeading(double leading);
    double GetRise();
    void SetRise(double rise);

	IMatrix GetTextMatrix();

	IMatrix GetLineMatrix();
	object GetTag();
	void SetTag(object tag);
	IMatrix Transform(IMatrix matrix);
}
