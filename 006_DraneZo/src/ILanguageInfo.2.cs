/// <summary>
/// Exposes a read-only language string to script under its own name.
/// </summary>
[Scriptable]
internal interface ILanguageInfo {
    [BindingName("language")]
    string language {
        get;
    }
}
