/*
 * Combines ILayoutProvider and nmb, adding an encoder from xvd settings, two lookups by
 * IBrowserWindow, and an IConsole built from an IServiceProvider.
 */
using System;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IObjectFactory : ILayoutProvider, nmb
	{
		cos CreateEncoder(xvd settings);
		IPropertyBag2 ResolveEntry(IBrowserWindow window);
		tub ResolveValue(IBrowserWindow window);
		IConsole CreateWriter(System.IServiceProvider services);
	}
}
