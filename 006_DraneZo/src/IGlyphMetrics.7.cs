/*
 * Disposable glyph measurements: a bounds descriptor, integer width and height, and float ascent
 * and descent.
 */
using System;
[ComponentVersion(AttributeTarget.Extended)]
internal interface IGlyphMetrics : System.IDisposable
{
    ImageDescriptor GetBounds();
    int GetWidth();
    int GetHeight();
    float GetAscent();
    float GetDescent();
}
