/*
 * Solid fill paint whose color is set at construction and can be replaced later through SetTint;
 * FillColor returns the current color.
 */
using System;
using System.Drawing;

internal sealed class TintBrush : PaintBase, IColorProvider, IPaint, IDisposable
{
    private Color tint;
    public TintBrush(Color color) : base(FillKind.Solid)
    {
        SetTint(color);
    }

    public Color FillColor()
    {
        return this.tint;
    }

    internal void SetTint(Color value)
    {
        tint = value;
    }
}
