/*
 * Gets or sets a language tag string and exposes a CultureInfo.
 */
using System.Globalization;

interface ILocalizable {
    string GetLanguageTag();

    void SetLanguageTag(string tag);

    CultureInfo GetCulture();
}
