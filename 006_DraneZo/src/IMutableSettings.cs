/// <summary>
/// Settings object whose name and value can both be read and written.
/// </summary>
internal interface IMutableSettings : ISettingsBase
{
    string GetName();
    void SetName(string name);
    IValue GetValue();
    void SetValue(IValue value);
}
