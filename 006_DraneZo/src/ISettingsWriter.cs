/// <summary>
/// Writes or removes a setting identified by its name.
/// </summary>
internal interface ISettingsWriter
{
    void WriteSetting(string name);

    void RemoveSetting(string name);
}
