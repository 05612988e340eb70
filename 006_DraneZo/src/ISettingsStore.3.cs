/*
 * Declares a settings entry with get/set pairs for a string key, a list of values and options.
 */
using System.Collections.Generic;

internal interface ISettingsStore
{
    string GetKey();
    void SetKey(string key);
    List<string> GetValues();
    void SetValues(List<string> values);
    owi GetOptions();
    void SetOptions(owi options);
}
