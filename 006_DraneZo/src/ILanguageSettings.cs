/*
 * Holds a language name that can be read or set, and supplies a CultureInfo.
 */
using System.Globalization;

internal interface ILanguageSettings
{
	string GetLanguageName();

	void SetLanguageName(string name);

	CultureInfo GetCulture();
}
