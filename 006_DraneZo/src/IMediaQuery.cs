using System.Runtime.InteropServices;

/// <summary>
/// Represents a feature of W3C's MediaQueryList API. More info: https://developer.mozilla.org/en/DOM/MediaQueryList
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("MediaQueryList")]
[Priority(PriorityLevel.Nonstandard)]
internal sealed class IMediaQuery : EventListenerHost
{
    private readonly DocumentContext document;
    private readonly IDocumentOptions options;
    private string media;
    private IStringList mediaList;

    /// <summary>
    /// Returns an associated Document object for a MediaQueryList object.
    /// </summary>
    public DocumentContext Document
    {
        get
        {
            return document;
        }
    }

    /// <summary>
    /// Returns the MediaQueryList object's media query list.  Read only
    /// </summary>
    [DomName("media")]
    public string Media
    {
        get
        {
            return media;
        }
    }

    /// <summary>
    /// Adds the specified listener to the MediaQueryList object such that it is called when the media query's status change.
    /// </summary>
    /// <param name="listener">A listener.</param>
    [DomName("addListener")]
    public void AddListener(FontHandle2 listener)
    {
        // A null listener is ignored, not registered.
        if (listener == null)
        {
            return;
        }

        // The same event name is used here, in RemoveListener and in OnChange. Keep them identical
        // or a listener added one way cannot be removed another way.
        AddListener(StringTable5.Lookup(-845014550), listener, false);
    }

    /// <summary>
    /// Removes the specified listener from the MediaQueryList object.
    /// </summary>
    /// <param name="listener">A listener.</param>
    [DomName("removeListener")]
    public void RemoveListener(FontHandle2 listener)
    {
        // A null listener is ignored here too, so removing null never reaches the base class.
        if (listener == null)
        {
            return;
        }

        RemoveListener(StringTable5.Lookup(-845014550), listener, false);
    }

    /// <summary>
    /// Occurs when evaluation of the media queries changes.
    /// </summary>
    [DomName("onchange")]
    public event ElementEventHandler OnChange
    {
        // Unlike AddListener, the event accessors pass value on without a null check.
        add
        {
            AddListener(StringTable5.Lookup(-845014550), value, false);
        }

        remove
        {
            RemoveListener(StringTable5.Lookup(-845014550), value, false);
        }
    }
}
