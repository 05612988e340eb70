/// <summary>
/// Represent browsing context as accessible through navigator.
/// </summary>
internal interface IWindow2 : IWindow, IDocumentBase, IEventHandlerHost, IStorageHost, IHistoryHost, IHasDefaultView, IFrameHost, System.IDisposable
{

    /// <summary>
    /// Gets browsing history.
    /// </summary>
    IDiagnosticSink2 History { get; }


    /// <summary>
    /// Represent an implementation state of UA.
    /// </summary>
    [DomName("navigator")]
    NavigatorObject Navigator { get; }

    /// <summary>
    /// DomName binds this member to the script-visible name console.
    /// </summary>
    [DomName("console")]
    IConsoleLogger Console { get; }

    /// <summary>
    /// Exposed to scripts as postMessage; the message may be any object.
    /// </summary>
    [DomName("postMessage")]
    void PostMessage(object message);
}
