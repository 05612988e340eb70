using System.Runtime.InteropServices;

/// <summary>
/// Represents a media query list of a document.
/// </summary>
[ComVisible(true), Scriptable, ScriptName("MediaQueryList"), Flags2(DispatchKind.Window)]
internal sealed class MediaQueryList : DisposableBase2
{
    private readonly Annotation3 document;

    private readonly IStyleSheetHost2 styleSheetHost;

    private string media;

    private IStringList mediaList;

    /// <summary>
    /// Returns a reference to the Document object to which this MediaQueryList belongs.
    /// </summary>
    public Annotation3 Document => document;

    /// <summary>
    /// Gets the media that this MediaQueryList is attached to as a string.
    /// </summary>
    [ScriptName("media")]
    public string Media => media;

    /// <summary>
    /// Adds a listener that is notified when the result of the media query changes.
    /// </summary>
    /// <param name="listener">The listener to add. A null listener is ignored.</param>
    [ScriptName("addListener")]
    public void AddListener(IEventListener listener)
    {
        // addListener, removeListener and onchange all use the same event name, so they share one
        // listener list.
        if (listener != null)
            emvf(StringTable2.GetString2(-1499925961), listener, false);
    }

    /// <summary>
    /// Removes a previously added listener from this MediaQueryList.
    /// </summary>
    /// <param name="listener">The listener to remove. A null listener is ignored.</param>
    [ScriptName("removeListener")]
    public void RemoveListener(IEventListener listener)
    {
        if (listener != null)
            emvg(StringTable2.GetString2(-1499925961), listener, false);
    }

    /// <summary>
    /// Occurs when the result of the media query changes.
    /// </summary>
    [ScriptName("onchange")]
    public event ActionEventHandler Changed
    {
        // Unlike addListener and removeListener, the event accessors pass a null value on without
        // checking it.
        add => emvf(StringTable2.GetString2(-1499925961), value, false);
        remove => emvg(StringTable2.GetString2(-1499925961), value, false);
    }
}
