/*
 * Abstract base that supplies a System.Drawing Brush and must also support cloning and disposal.
 */
using System;
using System.Drawing;

internal abstract class BrushHandle : ICloneable, IDisposable
{
    internal abstract Brush GetBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
