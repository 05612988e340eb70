/*
 * COM-exposed, disposable drawing context that creates solid brushes, pens and gradients built
 * from bounds and border stops. It manages an IMatrixTransform by applying one, multiplying by six
 * coefficients, or reading the current matrix.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.Full)]
interface IGraphicsContext2 : System.IDisposable
{
    IColorSource CreateSolidBrush(System.Drawing.Color color);
    IBoundedElement CreateGradient(System.Drawing.RectangleF bounds, IBorderStyle[] stops);
    IMatrixTransform Transform(IMatrixTransform matrix);
    IMatrixTransform Multiply(float m11, float m12, float m21, float m22, float dx, float dy);
    IMatrixTransform GetMatrix();
    IBorderStyle CreatePen(System.Drawing.Color color, float width);
}
