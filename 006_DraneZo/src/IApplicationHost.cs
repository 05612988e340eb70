/*
 * COM-visible host contract that adds service lookup and disposal to read access for the security
 * context, active document, window, network handler and DOM implementation.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IApplicationHost : System.IServiceProvider, System.IDisposable
{
    SecurityContext Security { get; }

    IApplicationHost GetHost();

    Document3 ActiveDocument { get; }

    IBrowserWindow Window { get; }

    IRequestHandler Network { get; }

    IDomImplementation DOMImplementation { get; }
}
