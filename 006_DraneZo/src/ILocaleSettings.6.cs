/// <summary>
/// Holds a settable language string and exposes a culture.
/// </summary>
internal interface ILocaleSettings {
    string Language();
    void SetLanguage(string language);
    System.Globalization.CultureInfo Culture();
}
