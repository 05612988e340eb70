/*
 * Text geometry state: an init check, an fcm matrix, a kzq state, uint flags, settable character
 * and word spacing, horizontal scaling and leading, and read-only text rise and line width. It
 * also gives glyph kerning, widths and matrices, maps x and y values forward and back, and scales
 * or measures text, with the size passed as textSizeInMilipoints.
 */
using System;

#pragma warning disable
internal interface IGeometryState2
{
    bool IsInitialized();
    fcm GetMatrix();
    kzq GetState();
    uint GetFlags();
    void SetFlags(uint value);
    double GetCharSpacing();
    void SetCharSpacing(double value);
    double GetWordSpacing();
    void SetWordSpacing(double value);
    double GetHorizontalScaling();
    void SetHorizontalScaling(double value);
    double GetLeading();
    void SetLeading(double value);
    double GetTextRise();
    double GetLineWidth();
    double GetKerning(Glyph glyph1, Glyph glyph2);
    double GetGlyphWidth(Glyph glyph);
    void SetGlyphWidth(Glyph glyph, double value);
    fcm GetGlyphMatrix(Glyph glyph);
    double TransformX(Double xValue);
    double TransformY(Double yValue);
    double InverseTransformX(Double xValue);
    double InverseTransformY(Double yValue);
    double ScaleTextWidth(double textWidth);
    double MeasureText(string text, double textSizeInMilipoints);
}
