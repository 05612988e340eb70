/// <summary>
/// Base for fills that hand out a System.Drawing Brush and are both cloneable and disposable.
/// </summary>
internal abstract class Fill2 : System.ICloneable, System.IDisposable
{
    internal abstract System.Drawing.Brush GetBrush();
    public abstract object Clone();
    public abstract void Dispose();
}
