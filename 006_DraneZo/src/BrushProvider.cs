/// <summary>
/// Abstract base for cloneable, disposable objects that each build a System.Drawing.Brush on demand
/// through CreateBrush.
/// </summary>
internal abstract class BrushProvider : System.ICloneable, System.IDisposable {
    internal abstract System.Drawing.Brush CreateBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
