/*
 * Contract that produces a string for a given culture and checks a name.
 */
using System.Globalization;

internal interface ILocalizable
{
	string Localize(CultureInfo culture);

	bool IsLocalized(string name);
}
