/// <summary>
/// Script-facing window object. Each DomName attribute gives the name a member is exposed under,
/// and ComVisible(true) makes the interface visible to COM. Window, Self, Top, Opener and Parent
/// all return this same window type. Implementations must also be disposable and implement timers
/// and the event-target, document-holder and default-view-holder contracts.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), Css, RemoteAccess(AccessFlags.Implements | AccessFlags.Exposed)]
internal interface IBrowserWindow : IEventTarget, too, yea, IWindowTimers, IDefaultViewHolder, IDocumentHolder, System.IDisposable
{
    [DomName("window")]
    IBrowserWindow Window { get; }
    [DomName("self")]
    IBrowserWindow Self { get; }
    /// <summary>
    /// Exposed to script as document, although the C# member is named Document2.
    /// </summary>
    [DomName("document")]
    Document3 Document2 { get; }
    [DomName("name")]
    string Name { get; set; }
    [DomName("location")]
    aadk Location { get; }
    [DomName("top")]
    IBrowserWindow Top { get; }
    [DomName("opener")]
    IBrowserWindow Opener { get; }
    [DomName("parent")]
    IBrowserWindow Parent { get; }
    [DomName("frameElement")]
    Element3 FrameElement { get; }
    [DomName("alert")]
    void Alert(string message);
    [DomName("confirm")]
    bool Confirm(string message);
    [DomName("prompt")]
    string Prompt(string message, string defaultValue);
    [DomName("btoa")]
    string Btoa(string data);
    [DomName("atob")]
    string Atob(string data);
    [DomName("localStorage")]
    IStorage LocalStorage { get; }
    [DomName("matchMedia")]
    xhm MatchMedia(string query);
}
