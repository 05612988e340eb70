/*
 * Hands out solid brushes for a color and opacity pair, keeping each one in a dictionary so that
 * later requests for the same pair reuse it until ClearCache empties the cache. Alongside the
 * brushes it holds a size and a dirty flag, which TryGetSize reports together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
sealed class BrushCache : IColorSource
{
    bool isDirty;
    SizeF size;
    readonly Dictionary<Tuple<Color, float>, IPaint> brushes = new Dictionary<Tuple<Color, float>, IPaint>();
    internal bool GetDirty()
    {
        return (this.isDirty);
    }
    internal void SetDirty(bool a)
    {
        this.isDirty = a;
    }
    internal SizeF GetSize()
    {
        return (this.size);
    }
    internal void SetSize(SizeF a)
    {
        this.size = a;
    }
    public void ClearCache()
    {
        this.brushes.Clear();
    }
    /// <summary>
    /// The key is only color and opacity, so a brush made through one canvas's context is returned
    /// again for any canvas passed later with the same pair.
    /// </summary>
    public IPaint GetBrush(Color color, Canvas canvas, float opacity)
    {
        Tuple<Color, float> key = Tuple.Create(color, opacity);
        IPaint brush;
        if (!this.brushes.TryGetValue(key, out brush))
        {
            // Only the alpha is scaled and the cast truncates, e.g. alpha 200 at opacity 0.5 gives
            // 100, and 255 at 0.3 gives 76; red, green and blue are kept.
            Color scaled = Color.FromArgb((int)(color.A * opacity), (int)color.R, (int)color.G, (int)color.B);
            brush = (IPaint)canvas.GetContext().CreateSolidBrush(scaled);
            this.brushes[key] = brush;
        }
        return brush;
    }
    /// <summary>
    /// The return value is the dirty flag, not a success flag; the size is written out in every
    /// case.
    /// </summary>
    public bool TryGetSize(out SizeF a)
    {
        a = GetSize();
        return (this.GetDirty());
    }
}
