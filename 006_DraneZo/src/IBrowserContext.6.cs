/*
 * COM-visible browser context that is also an IServiceProvider and IDisposable. It exposes its
 * security context, a parent context, the active document, the window, a network query runner and
 * a DOM implementation.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ComVisibleAttribute(CompatibilityLevel.Level3)]
internal interface IBrowserContext : IServiceProvider, IDisposable
{
    SecurityContext Security
    {
        get;
    }
    IBrowserContext GetParent();
    Document3 ActiveDocument
    {
        get;
    }
    IWindow Window
    {
        get;
    }
    IQueryRunner Network
    {
        get;
    }
    IDomImplementation DOMImplementation
    {
        get;
    }
}
