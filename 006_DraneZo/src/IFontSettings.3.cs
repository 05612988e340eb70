/*
 * Describes a font by family, weight, style name, size, scale, Font, FontStyle and Matrix;
 * measures a char, builds a char's GraphicsPath, and returns FontMetricsBase clones or variants
 * derived from a float, a FontStyle, both, or a Matrix.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IFontSettings
{
    Dictionary<string, IColorSource3> GetEncodings();

    string[] GetFontNames();

    string GetFamily();

    int GetWeight();

    string GetStyleName();

    int GetSize();

    Font GetFont();

    float GetScale();

    FontStyle GetFontStyle();

    Matrix GetTransform();

    FontMetricsBase Clone();

    FontMetricsBase Derive(float arg0);

    FontMetricsBase Derive(float arg0, FontStyle arg1);

    FontMetricsBase Derive(FontStyle arg0);

    FontMetricsBase Derive(Matrix arg0);

    float MeasureChar(char arg0);

    GraphicsPath GetCharPath(char arg0, float arg1, float arg2);
}
