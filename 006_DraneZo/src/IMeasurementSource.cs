/// <summary>
/// Measurement source that gives length and precision, optionally for given MeasureOptions, plus a
/// unit type, an auto flag, flags and a precision setter.
/// </summary>
internal interface IMeasurementSource
{
    double GetLength();
    double GetLength(MeasureOptions options);
    int GetUnitType();
    bool IsAuto();
    int GetPrecision();
    int GetPrecision(MeasureOptions options);
    void SetPrecision(int precision);
    int GetFlags();
}
