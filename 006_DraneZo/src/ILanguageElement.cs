/// <summary>
/// Exposes a read-only language string under the script name language.
/// </summary>
[obp]
internal interface ILanguageElement
{
    [fxe("language")]
    string Language { get; }
}
