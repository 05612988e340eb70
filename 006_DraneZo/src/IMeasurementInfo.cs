/// <summary>
/// Reports a major and a minor version number, a name and a description.
/// </summary>
internal interface IMeasurementInfo
{
    int GetMajorVersion();
    int GetMinorVersion();
    string GetName();
    string GetDescription();
}
