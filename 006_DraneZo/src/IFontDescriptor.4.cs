/*
 * Declares a font description: family and face names, face index, em size, size, style and
 * transform, plus the advance and outline path of a character placed at x, y. Clone and the With
 * methods return the concrete FontDescriptorBase rather than the interface, and each With method
 * takes the size, style or transform to use.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IFontDescriptor
{
    Dictionary<string, IGlyphInfo> GetFontFaces();
    string[] GetFamilyNames();
    string GetFamilyName();
    int GetEmSize();
    string GetFaceName();
    int GetFaceIndex();
    Font GetFont();
    float GetSize();
    FontStyle GetStyle();
    Matrix GetTransform();
    FontDescriptorBase Clone();
    FontDescriptorBase WithSize(float size);
    FontDescriptorBase WithSizeAndStyle(float size, FontStyle style);
    FontDescriptorBase WithStyle(FontStyle style);
    FontDescriptorBase WithTransform(Matrix transform);
    float GetCharAdvance(char value);
    GraphicsPath GetCharPath(char value, float x, float y);
}
