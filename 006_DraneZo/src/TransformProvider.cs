/// <summary>
/// Abstract source of a System.Drawing 2D matrix, produced on request.
/// </summary>
internal abstract class TransformProvider
{
    internal abstract System.Drawing.Drawing2D.Matrix GetTransform();
}
