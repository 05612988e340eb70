/*
 * Abstract base for brush descriptions that produce a System.Drawing.Brush on demand and support
 * cloning and disposal.
 */
using System;
using System.Drawing;

internal abstract class BrushBase : System.ICloneable, System.IDisposable {
    internal abstract System.Drawing.Brush CreateBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
