/*
 * Script-visible window object that aggregates event dispatch, global handlers, timers and
 * document access, and maps each member to its JavaScript name with JsName.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Bindable]
[ComInterfaceKind(VersionLevel.Level3)]
internal interface IWindowObject : IEventDispatcher, IGlobalEventHandlers, IWindowOrWorkerGlobalScope, ITimerScheduler, IDocumentContext2, IWindowContext, IDisposable
{
    /// <summary>
    /// The window, self, top, opener and parent members all return IWindowObject, so script can
    /// move between frames through this one type.
    /// </summary>
    [JsName("window")]
    IWindowObject     Window { get; }
    [JsName("self")]
    IWindowObject   Self { get; }
    [JsName("document")]
    InsertRule     Document { get; }
    [JsName("name")]
    string   Name { set; get; }
    [JsName("location")]
    Location     Location { get; }
    [JsName("top")]
    IWindowObject     Top { get; }
    [JsName("opener")]
    IWindowObject     Opener { get; }
    [JsName("parent")]
    IWindowObject     Parent { get; }
    [JsName("frameElement")]
    Element4     FrameElement { get; }

    [JsName("alert")]
    void   Alert(string message);
    [JsName("confirm")]
    bool     Confirm(string message);
    [JsName("prompt")]
    string   Prompt(string message, string defaultValue);
    /// <summary>
    /// Script calls these as btoa and atob, which in browsers Base64-encode and decode; for
    /// example, btoa("hi") gives "aGk=".
    /// </summary>
    [JsName("btoa")]
    string   Btoa(string data);
    [JsName("atob")]
    string   Atob(string data);
    [JsName("localStorage")]
    IWebStorage     LocalStorage { get; }
    [JsName("matchMedia")]
    MediaQueryList     MatchMedia(string query);
}
