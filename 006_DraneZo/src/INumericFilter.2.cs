/// <summary>
/// Extends nth with a range test and a normalising map, both on double values.
/// </summary>
internal interface INumericFilter : nth
{
    bool IsInRange(double p0);

    double Normalize(double p0);
}
