/// <summary>
/// Declares a scriptable navigator-info contract with read-only plugins, MIME types and a
/// Java-enabled flag.
/// </summary>
[Scriptable]
internal interface INavigatorInfo
{
    [DomName("plugins")]
    ISelectorCollection Plugins { get; }
    [DomName("mimeTypes")]
    MimeTypeCollection MimeTypes { get; }
    [DomName("javaEnabled")]
    bool JavaEnabled { get; }
}
