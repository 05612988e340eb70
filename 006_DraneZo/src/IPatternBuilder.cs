/// <summary>
/// Disposable COM-visible factory for brushes from a color, gradients from bounds and stops, pens
/// from a color and width, and matrices that are blank, built from another matrix or built from six
/// components.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Full)]
internal interface IPatternBuilder : System.IDisposable
{
    IColorSource CreateBrush(System.Drawing.Color color);
    IRectangleBounds CreateGradient(System.Drawing.RectangleF bounds, IFillColor[] stops);
    IMatrix2D CreateMatrix(IMatrix2D source);
    IMatrix2D CreateMatrix(float m11, float m12, float m21, float m22, float dx, float dy);
    IMatrix2D CreateMatrix();
    IFillColor CreatePen(System.Drawing.Color color, float width);
}
