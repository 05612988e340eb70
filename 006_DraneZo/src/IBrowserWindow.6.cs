/*
 * Browser window contract that joins the event, timer, document-view and disposal interfaces, and
 * adds a history value and script-named navigator, console and postMessage members.
 */
using System;

internal interface IBrowserWindow : IEventTarget, IEventDispatcher, IEventSource3, IRelationalNode, IScriptTimers, IDocumentView, IDocumentHolder, IDisposable
{
    IBoxedValue History { get; }

    [ScriptName("navigator")]
    NavigatorObject navigator { get; }

    [ScriptName("console")]
    ConsoleObject console { get; }

    [ScriptName("postMessage")]
    void postMessage(object message);
}
