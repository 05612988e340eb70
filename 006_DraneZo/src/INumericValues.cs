/// <summary>
/// One value that can be read as int, double, float or text.
/// </summary>
internal interface INumericValues
{
    int GetInt();
    double GetDouble();
    float GetFloat();
    string GetText();
}
