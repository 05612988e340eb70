/// <summary>
/// Settable integer precision alongside a getter-only double scale.
/// </summary>
internal interface IMetricsSource
{
    int GetPrecision();
    void SetPrecision(int precision);

    double GetScale();
}
