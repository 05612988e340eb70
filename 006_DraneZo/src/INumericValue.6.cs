/// <summary>
/// PDF number convertible to common numeric types, built over a settable raw double.
/// </summary>
internal interface INumericValue : PdfObject
{
    int ToInt32();
    uint ToUInt32();
    double ToDouble();
    long ToInt64();
    float ToSingle();
    double GetRawValue();
    void SetRawValue(double value);
    string ToString();
}
