/*
 * Turns a key and an IMessageTable into a Style through Localize, Translate or Format. The culture
 * and resource name can be set, and Reset is also offered.
 */
using System.Globalization;

internal interface ILocalizer
{
    void SetCulture(System.Globalization.CultureInfo culture);
    Style Localize(string key, IMessageTable table);
    void SetResourceName(string name);
    Style Translate(string key, IMessageTable table);
    Style Format(string key, IMessageTable table);
    void Reset();
}
