/*
 * Holds a settable language tag string and exposes a CultureInfo.
 */
using System.Globalization;

internal interface ICultureHolder {
    string GetLanguageTag();
    void SetLanguageTag(string tag);
    System.Globalization.CultureInfo GetCulture();
}
