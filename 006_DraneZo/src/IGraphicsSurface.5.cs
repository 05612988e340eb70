/*
 * COM-visible, disposable surface that creates pens, gradient stops and rectangle gradients, and
 * reads, sets or multiplies its matrix.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.All)]
internal interface IGraphicsSurface : System.IDisposable
{
    IColorSource CreatePen(System.Drawing.Color color);
    IRectangleBox CreateGradient(System.Drawing.RectangleF bounds, IBorderStyle[] stops);
    IGraphicsContext MultiplyMatrix(IGraphicsContext matrix);
    /// <summary>
    /// The six values follow the m11, m12, m21, m22, dx, dy layout of
    /// System.Drawing.Drawing2D.Matrix.
    /// </summary>
    IGraphicsContext SetMatrix(float m11, float m12, float m21, float m22, float dx, float dy);
    IGraphicsContext GetMatrix();
    IBorderStyle CreateStop(System.Drawing.Color color, float position);
}
