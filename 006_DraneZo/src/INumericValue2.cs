/*
 * DOM node that holds a double and converts it to int, uint, long, float and string.
 */
#pragma warning disable 1591

internal interface INumericValue2 : IDomNode
{
    int ToInt32();

    uint ToUInt32();

    double ToDouble();

    long ToInt64();

    float ToSingle();

    double GetValue();

    void SetValue(double value);

    /// <summary>
    /// Declaring ToString here puts it in the interface contract. A class's public ToString, even
    /// the one it inherits from object, satisfies it.
    /// </summary>
    string ToString();
}
