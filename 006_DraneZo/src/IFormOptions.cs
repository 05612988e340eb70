/*
 * Provides get/set pairs for a name, a list of string tags and a SettingsObject.
 */
using System.Collections.Generic;

internal interface IFormOptions
{
    string GetName();
    void SetName(string name);

    List<string> GetTags();

    void SetTags(List<string> tags);

    SettingsObject GetSettings();

    void SetSettings(SettingsObject settings);
}
