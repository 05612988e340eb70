/// <summary>
/// A disposable window that combines browser, event-target, timer and document-holder contracts
/// with history, navigator, console and postMessage members.
/// </summary>
internal interface IWindow : IBrowserWindow, IEventTarget, too, yea, IWindowTimers, IDefaultViewHolder, IDocumentHolder, System.IDisposable {
    IRecordWriter History {
        get;
    }
    [DomName("navigator")]
    nie Navigator {
        get;
    }
    [DomName("console")]
    IConsoleLogger Console {
        get;
    }
    [DomName("postMessage")]
    void PostMessage(object message);
}
