using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ComponentVersion(AttributeTarget.Version3)]
internal interface IBrowserWindow : IBrowserWindow2, IEventTarget, hxe, aaax, ITimerService, IDocumentWindow, IWindowBase, IDisposable
{
    /// <summary>
    /// Gets the window's history object.
    /// </summary>
    ICursor History { get; }

    /// <summary>
    /// Gets the navigator object for this window.
    /// </summary>
    [ApiNameAttribute("navigator")]
    hiu Navigator { get; }

    /// <summary>
    /// Gets the interface for working with the console.
    /// </summary>
    [ApiNameAttribute("console")]
    eco Console { get; }

    /// <summary>
    /// Used to exchange messages with another script.
    /// </summary>
    /// <param name="message">The message to send.</param>
    [ApiNameAttribute("postMessage")]
    void PostMessage(object message);
}
