/// <summary>
/// Extends document settings with a settings bag, an owner key and a name that can be read and set.
/// </summary>
internal interface IConfigurableNode : IDocumentSettings
{
SettingsBag GetSettings();
NodeKey GetOwner();
string GetName();
void SetName(string value);
} // END interface
