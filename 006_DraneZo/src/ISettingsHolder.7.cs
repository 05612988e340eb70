/*
 * Extends lgz with a get and set pair for ugw settings.
 */
using System.Runtime.CompilerServices;

       internal interface ISettingsHolder : lgz
    {
        ugw GetSettings();
        void SetSettings(ugw settings);
    }
