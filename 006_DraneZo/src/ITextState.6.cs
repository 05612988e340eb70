/*
 * Holds text drawing state in getter and setter pairs: character and word spacing, horizontal
 * scaling, fill colour, leading, rendering mode, font size, rise and an arbitrary tag. Fonts are
 * IAffineTransform values, and ApplyFont takes one and returns one. The state is also cloneable,
 * disposable and a path sink.
 */
using System;
using DraneZo.Text;

internal interface ITextState : ICloneableStream, IPathSink, ICloneable, IDisposable
{
    double GetCharacterSpacing();
    void SetCharacterSpacing(double spacing);
    double GetWordSpacing();
    void SetWordSpacing(double spacing);
    double GetHorizontalScaling();
    void SetHorizontalScaling(double scaling);
    IDocumentNode2 GetFillColor();
    void SetFillColor(IDocumentNode2 color);
    double GetLeading();
    void SetLeading(double leading);
    TextRenderingMode GetRenderingMode();
    void SetRenderingMode(TextRenderingMode mode);
    double GetFontSize();
    void SetFontSize(double size);
    double GetRise();
    void SetRise(double rise);
    IAffineTransform GetFont();
    IAffineTransform GetFontFamily();
    object GetTag();
    void SetTag(object tag);
    IAffineTransform ApplyFont(IAffineTransform font);
}
