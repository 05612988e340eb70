/*
 * Combines the window, event, scope, storage, timer and document contracts with disposal. It adds
 * a History property and the script-visible navigator, console and postMessage, which takes any
 * object.
 */
using System;

internal interface IWindowHost : IBrowserWindow, IEventTarget, IGlobalScope, IStorageHost, ITimerHost, IDocumentWindow, IDocumentAccessor, IDisposable
{
    IScriptHost History { get; }

    [CssName("navigator")]
    WriterHandle Navigator { get; }

    [CssName("console")]
    IConsole Console { get; }

    [CssName("postMessage")]
    void PostMessage(object message);
}
