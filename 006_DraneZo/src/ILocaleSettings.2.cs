/// <summary>
/// Holds a read-write language name and exposes a CultureInfo for culture-specific work.
/// </summary>
internal interface ILocaleSettings {
    string GetLanguageName();
    void SetLanguageName(string name);
    System.Globalization.CultureInfo GetCulture();
}
