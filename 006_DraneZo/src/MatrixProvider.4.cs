/// <summary>
/// Abstract base whose subclasses supply a System.Drawing Matrix through GetMatrix.
/// </summary>
internal abstract class MatrixProvider
{
    internal abstract global::System.Drawing.Drawing2D.Matrix GetMatrix();
}
