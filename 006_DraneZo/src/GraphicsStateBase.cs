using System.Drawing.Drawing2D;

internal abstract class GraphicsStateBase
{
	/// <summary>
	/// System.Drawing Matrix is disposable, and ownership of the returned instance is not stated
	/// here.
	/// </summary>
	internal abstract Matrix GetMatrix();
}
