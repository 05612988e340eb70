/// <summary>
/// Fluent builder in which each method returns IMatrixBuilder, so calls can chain. It covers
/// identity, inversion, multiplication by six coefficients a to f, rotation, x scaling and
/// shearing, and transforming a value array by a factor. It also concatenates a rendering intent,
/// applies arr and hgy values, and parses text.
/// </summary>
internal interface IMatrixBuilder : IDocumentBuilder
{
    IMatrixBuilder Identity();
    IMatrixBuilder Invert();
    IMatrixBuilder Multiply(double a, double b, double c, double d, double e, double f);
    IMatrixBuilder Rotate(double angle);
    IMatrixBuilder Apply(arr value);
    IMatrixBuilder Combine(hgy value);
    IMatrixBuilder ScaleX(double factor);
    IMatrixBuilder Transform(double[] values, double factor);
    IMatrixBuilder Concat(RenderingIntent intent);
    IMatrixBuilder ShearX(double factor);
    IMatrixBuilder Parse(string text);
}
