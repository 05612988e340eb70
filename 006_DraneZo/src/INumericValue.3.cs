/// <summary>
/// Number wrapper readable as several numeric types and settable as a double.
/// </summary>
internal interface INumericValue : IObject {
    int AsInt();
    uint AsUInt();
    double AsDouble();
    long AsLong();
    float AsFloat();
    double GetNumber();
    void SetNumber(double value);
    string ToString();
}
