/// <summary>
/// Range contract that tests whether a double is contained and clamps a double.
/// </summary>
internal interface IRangeComparer : eyy
{
    bool Contains(double value);
    double Clamp(double value);
}
