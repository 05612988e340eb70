/// <summary>
/// Script-facing navigator contract exposing plugins, mimeTypes and javaEnabled as read-only
/// properties.
/// </summary>
[DomMethod]
internal interface INavigatorInfo2
{
    [DomName("plugins")]
    IEntryCollection2 Plugins { get; }

    [DomName("mimeTypes")]
    abik MimeTypes { get; }

    [DomName("javaEnabled")]
    bool JavaEnabled { get; }
}
