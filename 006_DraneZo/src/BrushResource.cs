/*
 * Abstract base for brush resources that build a System.Drawing Brush and can be cloned and
 * disposed.
 */
using System;
using System.Drawing;

internal abstract class BrushResource : ICloneable, IDisposable
{
    internal abstract Brush CreateBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
