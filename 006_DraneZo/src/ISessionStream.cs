/*
 * Disposable animation target and element node with an open flag that can be read and set.
 */
using System;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface ISessionStream : IAnimationTarget, IElementNode3, System.IDisposable
{
    bool IsOpen();

    void SetOpen(bool open);
}
