/// <summary>
/// Numeric style value readable as an int, uint, long, float or double, with a precision that can
/// be read and set.
/// </summary>
internal interface INumericValue : IStyleContext2
{
    int IntValue();
    uint UIntValue();
    double DoubleValue();
    long LongValue();
    float FloatValue();
    double Precision();
    void Precision(double value);
    string ToString();
}
