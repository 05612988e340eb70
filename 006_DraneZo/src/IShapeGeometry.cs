/// <summary>
/// Geometry of a shape: emptiness, origin, bounds, a uint colour value, and settable width, height,
/// depth and opacity, while rotation and skew can only be read. It measures distances, angles and
/// projections selected by CharCode, sets a coordinate by CharCode, and provides maths helpers for
/// sine, cosine, tangent, logarithm and square root, plus evaluating a string expression against a
/// value.
/// </summary>
internal interface IShapeGeometry
{
    bool IsEmpty();

    GeometryPoint GetOrigin();

    AffineTransform GetBounds();

    uint GetColorValue();

    void SetColorValue(uint value);

    double GetWidth();

    void SetWidth(double value);

    double GetHeight();

    void SetHeight(double value);

    double GetDepth();

    void SetDepth(double value);

    double GetOpacity();

    void SetOpacity(double value);

    double GetRotation();

    double GetSkew();

    double Distance(CharCode first, CharCode second);

    double MeasureAngle(CharCode code);

    void SetCoordinate(CharCode code, double value);

    GeometryPoint Project(CharCode code);

    double Sine(double value);

    double Cosine(double value);

    double Tangent(double value);

    double Logarithm(double value);

    double SquareRoot(double value);

    double Evaluate(string expression, double value);
}
