/*
 * Host for a browsing context that exposes security, the active document, the window, the network
 * and the DOM implementation; it is also a service provider and disposable.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComInterfaceKind((VersionLevel)3)]
internal interface IBrowserHost : IServiceProvider, IDisposable
{
	das Security { get; }

	/// <summary>
	/// Clone returns another IBrowserHost, which must be disposed in turn.
	/// </summary>
	IBrowserHost Clone();

	InsertRule ActiveDocument { get; }

	IWindowObject Window { get; }

	IStreamProvider Network { get; }

	IDomImplementation DOMImplementation { get; }
}
