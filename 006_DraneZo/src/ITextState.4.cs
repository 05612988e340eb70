/*
 * Disposable, cloneable text state with getter and setter pairs for character and word spacing,
 * horizontal scaling, font, font size, rendering mode, leading and rise, plus a free tag object.
 */
using System;
using DraneZo.Text;

internal interface ITextState : IReusableCopy, IListenerRegistry, ICloneable, IDisposable
{
    double GetCharSpacing();
    void SetCharSpacing(double value);
    double GetWordSpacing();
    void SetWordSpacing(double value);
    double GetHorizontalScaling();
    void SetHorizontalScaling(double value);
    IPageElement2 GetFont();
    void SetFont(IPageElement2 font);
    double GetFontSize();
    void SetFontSize(double value);
    TextRenderingMode GetRenderingMode();
    void SetRenderingMode(TextRenderingMode mode);
    double GetLeading();
    void SetLeading(double value);
    double GetRise();
    void SetRise(double value);
    /// <summary>
    /// The text and line matrices are read-only here, and Transform takes one matrix and returns an
    /// IAffineMatrix.
    /// </summary>
    IAffineMatrix GetTextMatrix();
    IAffineMatrix GetLineMatrix();
    object GetTag();
    void SetTag(object tag);
    IAffineMatrix Transform(IAffineMatrix matrix);
}
