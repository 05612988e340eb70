/// <summary>
/// Abstract brush wrapper that converts to a System.Drawing.Brush and supports cloning and
/// disposal.
/// </summary>
internal abstract class BrushBase : System.ICloneable, System.IDisposable {
internal abstract System.Drawing.Brush ToBrush();
public abstract object Clone();
public abstract void Dispose();
}
