/*
 * Disposable window-level host combining event target, DOM tree, timer, view and document roles,
 * plus a History debug context, tagged navigator and console properties, and an Alert call.
 */
using System;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IWindowHost : IWindowHost2, IEventTarget, IDomTree, IHostBase2, ITimerHost, IDocumentView, IDocumentHost, System.IDisposable {
    IDebugContext History { get; }
    [Tag("navigator")]
    Navigator2 navigator { get; }
    [Tag("console")]
    IConsole console { get; }
    [Tag("postMessage")]
    void Alert(object p0);
}
