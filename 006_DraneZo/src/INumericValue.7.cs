/// <summary>
/// Numeric document node read as int, uint, long, float, double or text.
/// </summary>
internal interface INumericValue : IDocumentNode3
{
    int ToInt32();

    uint ToUInt32();

    double ToDouble();

    long ToInt64();

    float ToSingle();

    double ToDoubleRaw();

    void SetDouble(double value);

    string ToString();
}
