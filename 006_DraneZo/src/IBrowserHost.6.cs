/*
 * COM-visible host contract combining IServiceProvider and IDisposable with accessors for
 * security, parent host, active document, window, network resolver and DOM implementation.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.All)]
internal interface IBrowserHost : IServiceProvider, IDisposable
{
    SecurityContext Security { get; }

    IBrowserHost GetParent();

    Document4 ActiveDocument { get; }

    IBrowserWindow2 Window { get; }

    IResolver Network { get; }

    IDomImplementation DOMImplementation { get; }
}
