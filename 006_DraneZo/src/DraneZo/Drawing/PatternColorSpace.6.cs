/*
 * Holds a background color, a pattern matrix rectangle and a flag for painting the pattern, each
 * reachable only inside the assembly through a Get and Set method pair, for derived types such as
 * GradientRadialShading.
 */
using System.Drawing;

namespace DraneZo.Drawing;

/// <summary>
/// Setting of pattern
/// </summary>
public abstract class PatternColorSpace
{
    private Color _backgroundColor;
    private RectangleF _patternMatrixRectangle;
    private bool _shouldPaintPattern;

    internal Color GetColor()
    {
        return _backgroundColor;
    }

    internal void SetColor(Color val)
    {
        this._backgroundColor = val;
    }

    internal RectangleF GetBounds()
    {
        return _patternMatrixRectangle;
    }

    internal void SetBounds(RectangleF val)
    {
        this._patternMatrixRectangle = val;
    }

    internal bool GetIsActive()
    {
        return _shouldPaintPattern;
    }

    internal void SetIsActive(bool val)
    {
        this._shouldPaintPattern = val;
    }
}
