/// <summary>
/// Converts a string value to a double.
/// </summary>
internal interface IUnitConverter
{
    double Convert(string value);
}
