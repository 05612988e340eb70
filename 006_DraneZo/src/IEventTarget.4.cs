/// <summary>
/// Script-visible window object. From its base interfaces it combines event dispatch, timers,
/// document view and disposal. On top of these it adds the window, self, top, opener and parent
/// references, the frame element, location, name, local storage and matchMedia, the alert, confirm
/// and prompt dialogs, and btoa and atob.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Stable]
[ComInterfaceType((ComponentPriority)3)]
interface IEventTarget : IEventDispatcher, IEventSource3, IRelationalNode, IScriptTimers, IDocumentView, IDocumentHolder, System.IDisposable
{
    [ScriptName("window")]
    IEventTarget Window { get; }
    [ScriptName("self")]
    IEventTarget Self { get; }
    /// <summary>
    /// Scripts see this as document, although the C# member is Document2 and returns a DrawCommand.
    /// </summary>
    [ScriptName("document")]
    DrawCommand Document2 { get; }
    [ScriptName("name")]
    string Name { get; set; }
    [ScriptName("location")]
    oju Location { get; }
    [ScriptName("top")]
    IEventTarget Top { get; }
    [ScriptName("opener")]
    IEventTarget Opener { get; }
    [ScriptName("parent")]
    IEventTarget Parent { get; }
    [ScriptName("frameElement")]
    ColorSpaceInput FrameElement { get; }
    [ScriptName("alert")]
    void Alert(string p0);
    [ScriptName("confirm")]
    bool Confirm(string p0);
    /// <summary>
    /// Takes two strings, which in the script API are the message and the default value.
    /// </summary>
    [ScriptName("prompt")]
    string Prompt(string p0, string p1);
    [ScriptName("btoa")]
    string Btoa(string p0);
    [ScriptName("atob")]
    string Atob(string p0);
    [ScriptName("localStorage")]
    IWebStorage LocalStorage { get; }
    [ScriptName("matchMedia")]
    ukm MatchMedia(string p0);
}
