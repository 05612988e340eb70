/*
 * Exposes a browser window to script: window and self references, the document, name, location,
 * top, opener, parent and frame element, the alert, confirm and prompt dialogs, btoa and atob,
 * local storage and matchMedia. It also takes in event targeting, timers, services, default view
 * and document holding from its base interfaces, and it is disposable.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[BrowserWindow]
[Flags2(DispatchKind.Inspectable)]
internal interface IWindow : IEventTarget, IStateHolder2, ITimerProvider, IServiceHost, IDefaultView, IDocumentHolder, IDisposable
{
    [ScriptName("window")]
    IWindow Window2 { get; }

    [ScriptName("self")]
    IWindow Self2 { get; }

    [ScriptName("document")]
    Annotation3 Document2 { get; }

    /// <summary>
    /// Name is the only property here that script can also assign.
    /// </summary>
    [ScriptName("name")]
    string Name2 { get; set; }

    [ScriptName("location")]
    Location Location2 { get; }

    [ScriptName("top")]
    IWindow Top2 { get; }

    [ScriptName("opener")]
    IWindow Opener2 { get; }

    [ScriptName("parent")]
    IWindow Parent2 { get; }

    [ScriptName("frameElement")]
    HtmlElement FrameElement2 { get; }

    [ScriptName("alert")]
    void Alert(string message);

    [ScriptName("confirm")]
    bool Confirm(string message);

    [ScriptName("prompt")]
    string Prompt(string message, string defaultValue);

    [ScriptName("btoa")]
    string Btoa(string data);

    [ScriptName("atob")]
    string Atob(string data);

    [ScriptName("localStorage")]
    IWebStorage LocalStorage2 { get; }

    [ScriptName("matchMedia")]
    MediaQueryList MatchMedia(string query);
}
