/// <summary>
/// Settings with a threshold, a scale, an enabled flag, a unit and options, plus a TextAlignment
/// source that can only be set.
/// </summary>
internal interface ISettingsSource
{
    void SetSource(TextAlignment value);

    ozq GetOptions();

    double GetThreshold();

    void SetThreshold(double value);

    double GetScale();

    void SetScale(double value);

    UnitSpec GetUnit();

    bool IsEnabled();

    void SetEnabled(bool value);
}
