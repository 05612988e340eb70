/*
 * COM-visible, disposable service provider that groups a security object, the active document,
 * window, network factory and DOM implementation, and returns a context through GetContext.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface IBrowserContext : IServiceProvider, IDisposable
{
    xch Security { get; }

    IBrowserContext GetContext();

    NamespaceScope ActiveDocument { get; }

    IWindow Window { get; }

    IFactory2 Network { get; }

    IDomImplementation DOMImplementation { get; }
}
