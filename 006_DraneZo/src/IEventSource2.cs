/*
 * COM-visible source whose Subscribe takes a log-sink handler and returns an event source, so
 * calls can be chained.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.All)]
internal interface IEventSource2
{
	IEventSource2 Subscribe(Action<ILogSink> handler);
}
