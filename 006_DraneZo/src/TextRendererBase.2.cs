/*
 * Abstract text renderer whose subclasses draw text along a PointF path with a font, size,
 * spacing, flags and an optional offset, and report a font name.
 */
using System;

internal abstract class TextRendererBase
{
    /// <summary>
    /// offset is a Nullable&lt;float&gt;, so passing no offset is different from passing zero.
    /// </summary>
    protected abstract void DrawTextPath(System.Drawing.PointF[] points, jv font, float fontSize, float spacing, int flags, System.Nullable<float> offset);

    protected abstract string GetFontName();
}
