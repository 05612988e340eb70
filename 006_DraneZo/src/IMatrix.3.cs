/// <summary>
/// Declares a fluent matrix API over doubles in which every operation, from transform, translate,
/// scale, multiply, skew and rotate to invert, transpose and the simplifying steps, returns an
/// IMatrix, so calls can be chained.
/// </summary>
internal interface IMatrix : INodeFactory
{
    IMatrix Transform(double a, double b, double c, double d);
    IMatrix Translate(double x, double y);
    IMatrix Scale(double x, double y);
    IMatrix Multiply(double a, double b, double c, double d, double e, double f);
    IMatrix Skew(double a, double b, double c, double d);
    IMatrix Rotate(double a, double b, double c, double d);
    IMatrix Invert();
    IMatrix Clone();
    IMatrix Reset();
    IMatrix Normalize();
    IMatrix Negate();
    IMatrix Flip();
    IMatrix Reverse();
    IMatrix Transpose();
    IMatrix Simplify();
    IMatrix Compact();
    IMatrix Optimize();
    IMatrix Flatten();
}
