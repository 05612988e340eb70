/*
 * Abstract base whose subclasses produce a System.Drawing.Brush and must implement cloning and
 * disposal.
 */
using System;

internal abstract class BrushBase : System.ICloneable, System.IDisposable
{
    internal abstract System.Drawing.Brush GetBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
