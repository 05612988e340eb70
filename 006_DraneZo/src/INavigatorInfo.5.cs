/// <summary>
/// Exposes plugins, mimeTypes and javaEnabled to scripts as read-only properties of the navigator.
/// </summary>
[Dispatch]
internal interface INavigatorInfo
{
    [BindingName("plugins")]
    IItemList4 Plugins { get; }

    [BindingName("mimeTypes")]
    IAttributeCollection2 MimeTypes { get; }

    [BindingName("javaEnabled")]
    bool JavaEnabled { get; }
}
