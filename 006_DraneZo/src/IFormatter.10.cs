/*
 * Culture-aware text handler: Format, Evaluate and Parse each take text plus IResourceKeys and
 * return a zdz. Keys can also be registered and the handler reset.
 */
using System.Globalization;

internal interface IFormatter
{
    void ApplyCulture(CultureInfo culture);
    zdz Format(string text, IResourceKeys keys);
    void Register(string key);
    zdz Evaluate(string text, IResourceKeys keys);
    zdz Parse(string text, IResourceKeys keys);
    void Reset();
}
