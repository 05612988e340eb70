/// <summary>
/// Window context combining eight interfaces, from browser window to IDisposable, and adding
/// history, navigator, console and PostMessage; only the last three carry DomName strings.
/// </summary>
internal interface IWindowContext : IBrowserWindow, IEventDispatcher, IScriptGlobal, IStorageHost, ITimerHost, IDocumentView, IDocumentHolder, System.IDisposable
{
    BrowserHistory History
    {
        get;
    }

    [DomName("navigator")]
    BrowserNavigator Navigator
    {
        get;
    }

    [DomName("console")]
    IConsole Console
    {
        get;
    }

    [DomName("postMessage")]
    void PostMessage(object message);
}
