/// <summary>
/// Script-bindable navigator info that exposes plugins, MIME types and a Java-enabled flag under
/// JsName names.
/// </summary>
[Bindable]
internal interface INavigatorInfo2
{
    [JsName("plugins")]
    INamedCollection Plugins { get; }

    [JsName("mimeTypes")]
    IElementCollection MimeTypes { get; }

    [JsName("javaEnabled")]
    bool JavaEnabled { get; }
}
