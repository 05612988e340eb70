/// <summary>
/// A numeric document node that can be read as int, uint, long, float or double, with GetValue and
/// SetValue working in double.
/// </summary>
internal interface IntegerValue2 : IDocumentNode2
{
    int ToInt32();

    uint ToUInt32();

    double ToDouble();

    long ToInt64();

    float ToSingle();

    double GetValue();

    void SetValue(double value);

    string ToString();
}
