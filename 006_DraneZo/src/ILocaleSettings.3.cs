/*
 * Gets and sets a language string and exposes a CultureInfo.
 */
using System.Globalization;
internal interface ILocaleSettings
{
    string GetLanguage();
    void SetLanguage(string language);
    CultureInfo GetCulture();
}
