/// <summary>
/// Exposes the script-visible navigator properties plugins, mimeTypes and javaEnabled, all
/// read-only.
/// </summary>
[BrowserExposed]
internal interface INavigatorInfo2
{
    [CssName("plugins")]
    IStyleCollection Plugins { get; }

    [CssName("mimeTypes")]
    IEbsList MimeTypes { get; }

    [CssName("javaEnabled")]
    bool JavaEnabled { get; }
}
