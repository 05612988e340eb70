/*
 * A disposable that also reports IsDisposed and exposes a Disposed event.
 */
namespace GalnoRas.Editor.HtmlCss.Resources
{
    using System;

    public interface IAuxDisposable : IDisposable
    {
        bool IsDisposed { get; }
        event EventHandler Disposed;
    }

}
