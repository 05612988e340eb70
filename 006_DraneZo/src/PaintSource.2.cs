/*
 * Source of a System.Drawing Brush that can be cloned and disposed. Clone returns object, as
 * ICloneable requires, so callers cast it to PaintSource.
 */
using System;
using System.Drawing;

#pragma warning disable 1591

internal abstract class PaintSource : ICloneable, IDisposable
{
    /// <summary>
    /// Brush implements IDisposable, so the code that ends up holding the returned brush has to
    /// dispose it.
    /// </summary>
    internal abstract Brush CreateBrush();

    public abstract object Clone();

    public abstract void Dispose();
}
