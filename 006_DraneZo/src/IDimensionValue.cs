/// <summary>
/// Numeric value with a unit, file and position, plus a minimum and a maximum; only the value and
/// the maximum have setters.
/// </summary>
internal interface IDimensionValue
{
    ehx GetUnit();

    double GetValue();

    void SetValue(double value);

    double GetMinimum();

    yaa GetFile();

    IBoundsProvider GetPosition();

    double GetMaximum();

    void SetMaximum(double value);

    string ToString();
}
