/*
 * Translates keys into ContextInfo through an IStringLookup, plainly, with a default, or by
 * formatting. It works under a culture and resource name that callers set.
 */
using System.Globalization;

internal interface ILocalizer
{
    void SetCulture(CultureInfo culture);

    ContextInfo Translate(string key, IStringLookup lookup);

    void SetResourceName(string resourceName);

    ContextInfo TranslateOrDefault(string key, IStringLookup lookup);

    ContextInfo Format(string key, IStringLookup lookup);

    void Reset();
}
