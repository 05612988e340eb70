/// <summary>
/// The value is untyped, so callers cast whatever they read back.
/// </summary>
internal interface ISettingsContainer : IStyleContext2
{
    object GetValue();
    void SetValue(object value);
}
