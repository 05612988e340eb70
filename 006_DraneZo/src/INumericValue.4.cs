/// <summary>
/// Reads one value as int, double, float or text.
/// </summary>
internal interface INumericValue
{
    int GetIntValue();

    double GetDoubleValue();

    float GetFloatValue();

    string GetTextValue();
}
