/// <summary>
/// Format, FormatMessage and FormatText share one signature: a key and an argument table.
/// </summary>
internal interface ILocalizer
{
	void SetCulture(System.Globalization.CultureInfo culture);

	ysv Format(string key, IEntryTable arguments);

	void LoadResources(string name);

	ysv FormatMessage(string key, IEntryTable arguments);

	ysv FormatText(string key, IEntryTable arguments);

	void Reset();
}
