/// <summary>
/// Abstract base whose subclasses supply a System.Drawing.Drawing2D.Matrix through GetMatrix.
/// </summary>
internal abstract class TransformSource
{
    internal abstract System.Drawing.Drawing2D.Matrix GetMatrix();
}
