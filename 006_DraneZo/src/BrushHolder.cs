/// <summary>
/// Abstract base that pairs brush creation with cloning and disposal, all three left to subclasses.
/// </summary>
internal abstract class BrushHolder : System.ICloneable, System.IDisposable
{
	internal abstract System.Drawing.Brush CreateBrush();
	public abstract object Clone();
	public abstract void Dispose();
}
