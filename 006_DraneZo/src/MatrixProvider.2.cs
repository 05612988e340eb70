/// <summary>
/// Base class whose subclasses supply a GDI+ transform Matrix.
/// </summary>
internal abstract class MatrixProvider {
    internal abstract System.Drawing.Drawing2D.Matrix GetMatrix();
}
