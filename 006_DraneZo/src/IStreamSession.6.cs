/*
 * Disposable session combining several tree interfaces with a settable open flag.
 */
using System;
using System.Web;
using System.Security;
interface IStreamSession : ajt, IElementTree, LayoutNode, System.IDisposable
{
    bool IsOpen();
    void SetOpen(bool p0);
}
