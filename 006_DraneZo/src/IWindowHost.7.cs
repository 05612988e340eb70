/*
 * Script-visible window host combining browser-window, event, timer and document roles. It exposes
 * the navigator, the console, diagnostic history and postMessage.
 */
using System;

internal interface IWindowHost : IBrowserWindow, IEventTarget, onh, nhe, ITimerHost, IDefaultViewHolder, IDocumentHolder, IDisposable {
    IDiagnosticLogger History { get; }

    [CssNameAttribute("navigator")]
    wbq Navigator { get; }

    [CssNameAttribute("console")]
    fus Console { get; }

    [CssNameAttribute("postMessage")]
    void PostMessage(Object message);
}
