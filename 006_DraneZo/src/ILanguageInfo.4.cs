/// <summary>
/// Exposes a read-only language string to script under the name language.
/// </summary>
[BrowserExposed]
internal interface ILanguageInfo
{
    [CssName("language")]
    string Language { get; }
}
