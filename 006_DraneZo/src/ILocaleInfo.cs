/// <summary>
/// Provides a locale as an IPlacement and a language as a string.
/// </summary>
internal interface ILocaleInfo
{
    IPlacement GetLocale();
    string GetLanguage();
}
