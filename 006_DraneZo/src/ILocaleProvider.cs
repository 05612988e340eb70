/*
 * Gets and sets a language string, and supplies a CultureInfo.
 */
using System.Globalization;

internal interface ILocaleProvider
{
    string GetLanguage();
    void SetLanguage(string language);
    CultureInfo GetCulture();
}
