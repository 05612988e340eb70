/*
 * Abstract brush source that can be cloned, disposed, and asked to create System.Drawing brushes.
 */
using System.Drawing;

internal abstract class BrushProvider : System.ICloneable, System.IDisposable
{
    internal abstract Brush CreateBrush();

    public abstract object Clone();

    public abstract void Dispose();
}
