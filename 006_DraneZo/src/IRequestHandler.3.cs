/*
 * COM-visible, disposable handler that turns SessionArgs into a Request.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[RemoteAccess(AccessFlags.Read | AccessFlags.Write)]
internal interface IRequestHandler : IDisposable
{
    Request HandleRequest(SessionArgs p0);
}
