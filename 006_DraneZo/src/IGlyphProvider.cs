/*
 * Gives per-glyph access, by integer glyph index, to outlines, hinted outlines, bounds, advances,
 * origins, transforms and visibility. It also provides font bounds, the glyph count, and a
 * combined path and combined bounds. Origin, transform and visibility each have a per-glyph setter
 * next to their getter.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IGlyphProvider
{
    System.Drawing.Drawing2D.GraphicsPath GetOutline(int glyph);

    System.Drawing.Drawing2D.GraphicsPath GetHintedOutline(int glyph);

    System.Drawing.RectangleF GetBounds(int glyph);

    IUnitValue GetUnits();

    int GetAdvance(int glyph);

    /// <summary>
    /// Takes a start index, a count and an array, and returns an array of the same element type.
    /// GetWidths follows the same shape with floats.
    /// </summary>
    int[] GetAdvances(int start, int count, int[] buffer);

    System.Drawing.PointF GetOrigin(int glyph);

    float[] GetWidths(int start, int count, float[] buffer);

    System.Drawing.Drawing2D.Matrix GetTransform(int glyph);

    System.Drawing.Drawing2D.GraphicsPath GetPath(int glyph);

    System.Drawing.RectangleF GetFontBounds();

    void SetOrigin(int glyph, System.Drawing.PointF origin);

    void SetTransform(int glyph, System.Drawing.Drawing2D.Matrix transform);

    void SetVisible(int glyph, bool visible);

    bool IsVisible(int glyph);

    int GetGlyphCount();

    System.Drawing.Drawing2D.GraphicsPath GetCombinedPath();

    /// <summary>
    /// This overload adds x and y to the parameterless combined path. The bounds overload likewise
    /// adds an options argument.
    /// </summary>
    System.Drawing.Drawing2D.GraphicsPath GetCombinedPath(float x, float y);

    System.Drawing.RectangleF GetCombinedBounds();

    System.Drawing.RectangleF GetCombinedBounds(yma options);
}
