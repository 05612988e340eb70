/// <summary>
/// Exposes settable scale, offset and enabled state, plus an alignment setter, a unit and a point.
/// </summary>
internal interface IMetricsSource2
{
    void SetAlignment(TextAlignment alignment);
    whg GetUnit();
    double GetScale();
    void SetScale(double value);
    double GetOffset();
    void SetOffset(double value);
    IPoint GetPoint();
    bool IsEnabled();
    void SetEnabled(bool value);
}
