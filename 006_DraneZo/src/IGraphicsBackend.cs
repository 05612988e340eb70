/// <summary>
/// COM-visible, disposable graphics backend. It creates pens from colors, gradients from a
/// rectangle and a stop array, and gradient stops from a color and a float. Matrices can be created
/// with no arguments, from six floats, or from another IMatrix.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal interface IGraphicsBackend : System.IDisposable {
IColorSource2 CreatePen(System.Drawing.Color p0);
IPageLayout CreateGradient(System.Drawing.RectangleF p0, GradientStop[] p1);
IMatrix CreateMatrix(IMatrix p0);
IMatrix CreateMatrix(float p0, float p1, float p2, float p3, float p4, float p5);
IMatrix CreateMatrix();
GradientStop CreateStop(System.Drawing.Color p0, float p1);
}
