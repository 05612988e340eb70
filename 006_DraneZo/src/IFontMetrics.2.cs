/*
 * Font description covering family, weight, style, size and line spacing. It also exposes the
 * System.Drawing Font and Matrix behind it, per-character widths and character outline paths.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal interface IFontMetrics
{
    Dictionary<string, IColorSampler> GetFontTable();
    string[] GetNames();
    string GetFamily();
    int GetWeight();
    string GetStyleName();
    int GetSize();
    Font GetFont();
    float GetLineSpacing();
    FontStyle GetStyle();
    Matrix GetMatrix();
    /// <summary>
    /// Clone and the four methods after it return a ScaledFont, so a caller must use the returned
    /// object to see the result.
    /// </summary>
    ScaledFont Clone();
    ScaledFont Scale(float factor);
    ScaledFont ScaleWithStyle(float factor, FontStyle style);
    ScaledFont ApplyStyle(FontStyle style);
    ScaledFont ApplyMatrix(Matrix matrix);
    float GetCharWidth(char value);
    GraphicsPath GetCharPath(char value, float x, float y);
}
