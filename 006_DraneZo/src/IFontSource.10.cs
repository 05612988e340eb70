/*
 * Disposable, COM-visible source that opens a jjl font from an hvb request.
 */
using System;
using System.Resources;
using DraneZo.Text;
using DraneZo;

[System.Runtime.InteropServices.ComVisible(true)]
[ComInterfaceType(ComponentPriority.InterfaceIsIInspectable)]
internal interface IFontSource : System.IDisposable
{
    jjl OpenFont(hvb request);
}
