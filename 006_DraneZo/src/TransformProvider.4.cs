/// <summary>
/// Base type whose subclasses supply a System.Drawing Matrix.
/// </summary>
internal abstract class TransformProvider {
    internal abstract System.Drawing.Drawing2D.Matrix GetMatrix();
}
