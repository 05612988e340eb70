/*
 * Abstract placer of text at points, given a placement, width, height, count and optional angle,
 * which also supplies a font name.
 */
using System;
internal abstract class TextPlacer
{
    protected abstract void PlaceText(System.Drawing.PointF[] points, TextPlacement placement, float width, float height, int count, System.Nullable<float> angle);
    protected abstract string GetFontName();
}
