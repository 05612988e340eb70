/// <summary>
/// Gets and sets a locale name and supplies a CultureInfo.
/// </summary>
internal interface ILocaleProvider
{
	string GetLocaleName();

	void SetLocaleName(string name);

	System.Globalization.CultureInfo GetCulture();
}
