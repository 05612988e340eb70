/// <summary>
/// Script-facing locale contract with one read-only property, exposed as language.
/// </summary>
[ScriptInterface]
internal interface ILocaleInfo {
    [SerialName("language")]
    string Language {
        get;
    }
}
