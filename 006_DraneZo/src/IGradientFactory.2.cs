/// <summary>
/// Disposable factory for paint objects: solid colors, linear gradients over a rectangle and stop
/// array, color stops from a color and a float, and matrices built from six floats, from another
/// matrix, or with no arguments.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersionAttribute(ApiVersionKind.Version3)]
internal interface IGradientFactory : System.IDisposable {
	// Метаданные: Методы
	IColorSource CreateSolidColor(System.Drawing.Color p0);
	IBoundedElement CreateLinearGradient(System.Drawing.RectangleF p0, GradientStop[] p1);
	IMatrix2 CreateMatrix(IMatrix2 p0);
	IMatrix2 CreateMatrix(float p0, float p1, float p2, float p3, float p4, float p5);
	IMatrix2 CreateMatrix();
	GradientStop CreateStop(System.Drawing.Color p0, float p1);
}
