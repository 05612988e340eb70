/// <summary>
/// Curve evaluated forward or in inverse at an element and a double, with a linearity flag.
/// </summary>
interface IValueCurve
{
    bool IsLinear();
    weq Evaluate(ElementRef p0, double p1);
    weq EvaluateInverse(ElementRef p0, double p1);
}
