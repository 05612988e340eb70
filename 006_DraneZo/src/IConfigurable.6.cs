/// <summary>
/// Exposes settings, a ColorValue context, and an enabled flag that can be read and set.
/// </summary>
internal interface IConfigurable{
ConfigSettings GetSettings();
ColorValue GetContext();
bool IsEnabled();
void SetEnabled(bool enabled);}
