/// <summary>
/// Combines a double with a default value into one double.
/// </summary>
internal interface IValueCombiner
{
    double Combine(double value, double defaultValue);
}
