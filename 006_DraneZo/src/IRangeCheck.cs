/// <summary>
/// Offers a Contains test and a Clamp operation on double values.
/// </summary>
internal interface IRangeCheck : zbl
{
    bool Contains(double value);
    double Clamp(double value);
}
