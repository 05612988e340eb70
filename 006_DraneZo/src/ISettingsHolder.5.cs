/// <summary>
/// Stores and returns one Slot settings object.
/// </summary>
internal interface ISettingsHolder {
    void SetSettings(Slot settings);
    Slot GetSettings();
}
