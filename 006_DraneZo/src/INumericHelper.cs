/// <summary>
/// Computes a double from a MeasureContext and adjusts IBounds2 bounds.
/// </summary>
interface INumericHelper
{
    double Compute(MeasureContext context);
    IBounds2 Adjust(IBounds2 bounds);
}
