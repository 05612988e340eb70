/// <summary>
/// Version record giving major and minor numbers, a name and a description.
/// </summary>
internal interface IVersionInfo {
int GetMajorVersion();
int GetMinorVersion();
string GetName();
string GetDescription();
}
