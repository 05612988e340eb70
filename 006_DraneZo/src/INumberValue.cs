/// <summary>
/// Node holding a number readable as int, uint, long, float or double, and settable only as a
/// double.
/// </summary>
internal interface INumberValue : INode2
{
    int GetIntValue();

    uint GetUIntValue();

    double GetDoubleValue();

    long GetLongValue();

    float GetFloatValue();

    double GetDoubleValue2();

    void SetDoubleValue(double value);

    string ToString();
}
