/// <summary>
/// A PDF object holding a number that can be read as int, uint, double, long or float, with a
/// settable precise double.
/// </summary>
internal interface INumericValue : IPdfObject
{
    int GetInt();
    uint GetUInt();
    double GetDouble();
    long GetLong();
    float GetFloat();
    double GetPrecise();
    void SetPrecise(double value);
    string ToString();
}
