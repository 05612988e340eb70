/// <summary>
/// Exposes the navigator language string of a browser window to scripts.
/// </summary>
[BrowserWindow]
internal interface INavigatorLanguage
{
    [ScriptName("language")]
    string Language { get; }
}
