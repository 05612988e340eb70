/// <summary>
/// Piecewise segment with a test for whether it contains x and an evaluation at x.
/// </summary>
internal interface INumericConverter : IPiecewiseSegment
{
bool Contains(double x);
double Evaluate(double x);
}
