/*
 * Script-visible window surface that combines many host interfaces and exposes console, navigator,
 * history and postMessage, with DomName attributes giving the script-side names.
 */
using System;

internal interface IBrowserWindow2 : IBrowserWindow3, IEventTarget, iiq, hoz, ITimers, IWindowHost, IDocumentHolder, IDisposable
{
	IDataCursor History { get; }

	[DomName("console")]
	ServiceContext Console { get; }

	[DomName("navigator")]
	Lookup Navigator { get; }

	[DomName("postMessage")]
	void PostMessage(object message);
}
