/*
 * A solid-kind paint style holding one Color, which is set in the constructor or by SetColor and
 * returned by GetColor.
 */
using System;
using System.Drawing;

internal sealed class SolidPaint : PaintStyle, IColorSource2, ITypedObject, IDisposable
{
    Color color;
    public SolidPaint(Color value) : base(BrushKind.Solid)
    {
        this.SetColor(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public Color GetColor()
    {
        return this.color;
    }

    internal void SetColor(Color value)
    {
        this.color = value;
    }
}
