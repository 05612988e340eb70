// <summary>
// A representation of the `Navigator` interface.
// </summary>
[Scriptable]
interface INavigatorInfo2
{

    // <summary>
    // A collection of the `Plugin` objects which represents the installed plug-ins.
    // </summary>
    [DomName("plugins")]
    IIndexedLookup Plugins { get; }

    // <summary>
    // A collection of the `MimeType` objects, which represents the MIME types supported by the browser.
    // </summary>
    [DomName("mimeTypes")]
    IItemCollection5 MimeTypes { get; }

    // <summary>
    // Indicates whether or not **Java** is enabled in the navigator.
    // If it is *true*, then **Java** is enabled; otherwise, it is *false*.
    // </summary>
    [DomName("javaEnabled")]
    bool JavaEnabled { get; }
}
