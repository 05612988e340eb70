/*
 * Disposable, dispatch-based holder that returns its vue resource.
 */
using System;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Text;

[ComInterfaceType(ComponentPriority.InterfaceIsIDispatch)]
internal interface IResourceHolder : System.IDisposable
{
    vue GetResource();
}
