/// <summary>
/// Exposes browser-window navigator properties to scripts: plugins, MIME types and whether Java is
/// enabled.
/// </summary>
[BrowserWindow]
internal interface INavigator
{
    [ScriptName("plugins")]
    ISectionCollection Plugins { get; }

    [ScriptName("mimeTypes")]
    IItemList3 MimeTypes { get; }

    [ScriptName("javaEnabled")]
    bool JavaEnabled { get; }
}
