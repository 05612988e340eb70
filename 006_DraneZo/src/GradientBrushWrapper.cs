/*
 * Wraps either a linear gradient fill or a gradient shader behind one brush type, and the
 * constructor that is called decides which. The same object is stored as both brush and gradient,
 * so matrix, type and brush requests go through brush while color stops go through gradient. The
 * backing object also receives this wrapper. The wrapper keeps its own colorStops list, which
 * ToColorBlend turns into a GDI+ ColorBlend.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class GradientBrushWrapper : IGradientBuilder, IMatrixBrush, IShaderSupport, IPaint, IDisposable
{
    List<Tuple<Color, float>> colorStops = new List<Tuple<Color, float>>();
    public IPathBuilder4 TransformMatrix
    {
        get
        {
            return brush.TransformMatrix;
        }
        set
        {
            brush.TransformMatrix = value;
        }
    }
    public FillKind Type
    {
        get
        {
            var result = brush.Type;
            return result;
        }
    }
    /// <summary>
    /// Returns false for this wrapper whichever constructor was used.
    /// </summary>
    public bool SupportsShader { get { return false; } }
    internal GradientBrushWrapper(double width, double height, double dpiX, double dpiY, Func<System.String, Color> fun)
    {
        var fill = new LinearGradientFill(width, height, dpiX, dpiY, this, fun);
        brush = fill;
        gradient = fill;
    }
    internal GradientBrushWrapper(double xc, double yc, double fx, double fy, double r, double fr, Func<System.String, Color> fun)
    {
        var shader = new LinearGradientShader(xc, yc, fx, fy, r, fr, this, fun);
        brush = shader;
        gradient = shader;
    }
    internal List<Tuple<Color, float>> GetColorStops()
    {
        return colorStops;
    }
    public void AddColorStop(double offset, System.String color)
    {
        gradient.AddColorStop(offset, color);
    }
    public Brush __n3c8b9b2ff6be864f2debbb42()
    {
        return brush.__n3c8b9b2ff6be864f2debbb42();
    }
    IMatrixBrush brush = null;
    IGradientBuilder gradient = null;
    /// <summary>
    /// Disposes the backing brush once and clears the field, so a second call does nothing.
    /// </summary>
    public void Dispose()
    {
        if (brush != null)
        {
            brush.Dispose();
            brush = null;
        }
    }
    internal ColorBlend ToColorBlend()
    {
        ColorBlend cb = new ColorBlend();
        // With no stops the blend is transparent at 0 and 1, because a brush needs two entries.
        if (colorStops.Count == 0)
        {
            cb.Positions = new float[] { 0f, 1f };
            cb.Colors = new Color[] { Color.Transparent, Color.Transparent };
            return cb;
        }
        // alt grows by one when there is a single stop or no stop sits exactly at 1, which adds a
        // closing entry at position 1.
        int alt = colorStops.Count;
        bool eds = colorStops.Count == 1;
        bool rr = false;
        if (!eds)
        {
            for (int i = 0; i < colorStops.Count; i++)
            {
                if (colorStops[i].Item2 == 1)
                {
                    rr = true;
                }
            }
        }
        if (eds || !rr)
        {
            alt++;
        }
        cb.Positions = new float[alt];
        cb.Colors = new Color[alt];
        for (int i = 0; i < colorStops.Count; i++)
        {
            cb.Positions[i] = colorStops[i].Item2;
            cb.Colors[i] = colorStops[i].Item1;
        }
        if (eds || !rr)
        {
            // For stops (red, 0) and (blue, 0.5), the positions become 0, 0.5, 1 and the colors
            // red, blue, blue.
            cb.Positions[alt - 1] = 1;
            // colorStops[alt - 2] is the last real stop. For example, with 2 stops, alt is 3 and
            // index 1 is used.
            cb.Colors[alt - 1] = colorStops[alt - 2].Item1;
        }
        return cb;
    }
}
