/*
 * Localization contract with culture and resource path setters, a reload call, and three lookups
 * by key and string table that each return LocalizedText.
 */
using System.Globalization;

internal interface ILocalizationProvider
{
	void SetCulture(CultureInfo culture);

	LocalizedText GetLocalized(string key, IStringTable table);

	void SetResourcePath(string path);

	LocalizedText FindLocalized(string key, IStringTable table);

	LocalizedText FormatLocalized(string key, IStringTable table);

	void ReloadResources();
}
