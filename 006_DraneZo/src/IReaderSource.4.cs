/*
 * Disposable content session and element node that also reports its width and height as layout
 * lengths.
 */
using System;
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IReaderSource : IContentSession, IElementNode3, System.IDisposable
{
    LayoutLength GetWidth();

    LayoutLength GetHeight();
}
