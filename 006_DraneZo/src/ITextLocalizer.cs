/*
 * Looks up localized text by key in a string table under a settable culture and source, with three
 * lookup variants and a reset.
 */
using System.Globalization;
using DraneZo.Annotations;

internal interface ITextLocalizer
{
    void SetCulture(CultureInfo culture);

    hju GetText(string key, IStringTable table);

    void SetSource(string source);

    hju GetTranslationOrDefault(string key, IStringTable table);

    hju GetLocalizedText(string key, IStringTable table);

    void Reset();
}
