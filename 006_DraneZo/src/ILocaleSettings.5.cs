/*
 * Holds a settable language string and exposes a CultureInfo.
 */
using System.Globalization;

#pragma warning disable CS1591
internal interface ILocaleSettings
{
	string GetLanguage();

	void SetLanguage(string language);

	CultureInfo GetCulture();
}
#pragma warning restore CS1591
