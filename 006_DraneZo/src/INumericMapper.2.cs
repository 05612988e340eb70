/// <summary>
/// Extends INumericBase with a range test and a double-to-double Normalize.
/// </summary>
internal interface INumericMapper : INumericBase
{
    bool IsInRange(double value);
    double Normalize(double value);
}
