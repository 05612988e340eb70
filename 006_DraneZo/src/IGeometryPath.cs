/// <summary>
/// A fluent transform builder: every operation returns an IGeometryPath, so calls can chain.
/// Multiply takes the six coefficients a to f, Translate takes an offset array and a factor, and
/// ParseTransform reads a transform from text.
/// </summary>
internal interface IGeometryPath : IElementBuilder
{
    IGeometryPath Invert();
    IGeometryPath Duplicate();
    IGeometryPath Multiply(double a, double b, double c, double d, double e, double f);
    IGeometryPath ScaleBy(double factor);
    IGeometryPath TransformBy(TransformSource source);
    IGeometryPath ConcatWith(AffineMatrix matrix);
    IGeometryPath RotateBy(double angle);
    IGeometryPath Translate(double[] offsets, double factor);
    IGeometryPath ReplaceWith(MatrixState state);
    IGeometryPath SkewBy(double angle);
    IGeometryPath ParseTransform(string text);
}
