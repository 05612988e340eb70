/*
 * Script-visible host that is both a service provider and disposable, exposing security, the
 * active document, window, network and DOM implementation, and creating further hosts through
 * CreateSession.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.Full)]
internal interface IBrowserHost : IServiceProvider, IDisposable
{
    rh Security { get; }

    IBrowserHost CreateSession();

    GraphicsStateValue ActiveDocument { get; }

    IWindow2 Window { get; }

    IFilterable Network { get; }

    IDomImplementation DOMImplementation { get; }
}
