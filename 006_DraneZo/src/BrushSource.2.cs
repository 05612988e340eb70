/*
 * Abstract base for objects that create a System.Drawing Brush and can be cloned and disposed.
 */
using System;
using System.Drawing;

internal abstract class BrushSource : ICloneable, IDisposable
{
    internal abstract Brush CreateBrush();

    public abstract object Clone();

    public abstract void Dispose();
}
