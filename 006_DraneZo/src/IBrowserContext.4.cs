/*
 * Browsing context visible to COM that gives the active document, window, security settings,
 * network resource and DOM implementation. It can be cloned, also acts as a service provider, and
 * must be disposed.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ExtensionKind(ElementKind.Public)]
internal interface IBrowserContext : IServiceProvider, IDisposable
{
	SecuritySettings Security { get; }

	IBrowserContext Clone();

	NodeSource ActiveDocument { get; }

	BrowserWindow Window { get; }

	IScopedResource Network { get; }

	IDomImplementation DOMImplementation { get; }
}
#pragma warning restore CS1591
