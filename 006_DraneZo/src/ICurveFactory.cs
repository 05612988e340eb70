/// <summary>
/// Factory that produces a Curve from a single float argument.
/// </summary>
internal interface ICurveFactory {
Curve CreateCurve(float p0);
}
