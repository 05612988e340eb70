/*
 * Abstract resource that can be cloned and disposed, and whose subclasses must create a
 * System.Drawing Brush.
 */
using System;
using System.Drawing;

internal abstract class ResourceBase : ICloneable, IDisposable
{
    internal abstract Brush CreateBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
