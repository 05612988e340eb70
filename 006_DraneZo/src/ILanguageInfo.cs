/// <summary>
/// Scriptable, read-only language string, tagged with the DomName language.
/// </summary>
[Scriptable]
internal interface ILanguageInfo
{
    [DomName("language")]
    string Language
    {
        get;
    }
}
