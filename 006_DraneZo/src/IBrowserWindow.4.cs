/*
 * Window contract exported to script, where each member's DOMInterface attribute gives the name
 * script code sees, and that name can differ from the C# member name. Window, Self, Top, Opener
 * and Parent all return this same interface type.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[GlobalScope]
[JSModuleExport(JSExportMode.All)]
internal interface IBrowserWindow : IEventTarget, ILocator, Input, ITimerService, IViewHost, IDocumentContainer, IDisposable
{
    [DOMInterface("window")]
    IBrowserWindow Window { get; }

    [DOMInterface("self")]
    IBrowserWindow Self { get; }

    /// <summary>
    /// Script sees this as document even though the C# name is Document2.
    /// </summary>
    [DOMInterface("document")]
    ILabels Document2 { get; }

    [DOMInterface("name")]
    string Name { get; set; }

    [DOMInterface("location")]
    IPageInformation Location { get; }

    [DOMInterface("top")]
    IBrowserWindow Top { get; }

    [DOMInterface("opener")]
    IBrowserWindow Opener { get; }

    [DOMInterface("parent")]
    IBrowserWindow Parent { get; }

    [DOMInterface("frameElement")]
    Context FrameElement { get; }

    [DOMInterface("alert")]
    void Alert(string message);

    /// <summary>
    /// Script calls this as confirm; search by the attribute string, not the C# name.
    /// </summary>
    [DOMInterface("confirm")]
    bool CreateBindPath(string message);

    [DOMInterface("prompt")]
    string Prompt(string message, string @default);

    /// <summary>
    /// Exposed as btoa, which encodes a string to Base64; FromBase64 below is the atob inverse.
    /// </summary>
    [DOMInterface("btoa")]
    string ToBase64(string btoa);

    [DOMInterface("atob")]
    string FromBase64(string atob);

    [DOMInterface("localStorage")]
    IStorage LocalStorage { get; }

    [DOMInterface("matchMedia")]
    ILineHeight MatchMedia(string query);
}
