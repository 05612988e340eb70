/*
 * Script window that combines many window roles and adds history, navigator, console and
 * postMessage.
 */
using System;

internal interface IWindow2 : IWindow, IEventTarget, IStateHolder2, ITimerProvider, IServiceHost, IDefaultView, IDocumentHolder, IDisposable
{
    /// <summary>
    /// Carries no ScriptName attribute, unlike the navigator, console and postMessage members.
    /// </summary>
    IValueHolder7 History { get; }

    [ScriptName("navigator")]
    NavigatorInfo Navigator2 { get; }

    [ScriptName("console")]
    ConsoleLog Console2 { get; }

    [ScriptName("postMessage")]
    void PostMessage(object message);
}
