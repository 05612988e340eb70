/*
 * COM-visible holder that gets and sets a SettingsData object and reports a separate
 * SettingsState, which can only be read.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.All)]
internal interface ISettingsHolder
{
    SettingsData GetSettings();

    void SetSettings(SettingsData settings);

    SettingsState GetState();
}
