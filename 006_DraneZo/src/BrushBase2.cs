/// <summary>
/// Abstract base whose subclasses supply a System.Drawing.Brush and implement cloning and disposal
/// themselves.
/// </summary>
internal abstract class BrushBase2 : System.ICloneable, System.IDisposable {
    internal abstract System.Drawing.Brush GetBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
