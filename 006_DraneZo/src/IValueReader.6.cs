/// <summary>
/// Reads the current value as an int, double, float or string.
/// </summary>
internal interface IValueReader
{
    int GetIntValue();
    double GetDoubleValue();
    float GetFloatValue();
    string GetStringValue();
}
