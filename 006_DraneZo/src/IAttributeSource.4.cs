/// <summary>
/// Sets an attribute from a SettingsBase object and reads it back as a string.
/// </summary>
internal interface IAttributeSource
{
    void SetAttribute(SettingsBase settings);

    string GetAttribute();
}
