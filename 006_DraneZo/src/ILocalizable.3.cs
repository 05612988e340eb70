/*
 * Declares a settable name and a read-only culture.
 */
using System.Globalization;

internal interface ILocalizable
{
	string GetName();

	void SetName(string value);

	CultureInfo GetCulture();
}
