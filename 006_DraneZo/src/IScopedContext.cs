/*
 * Disposable keyed source that exposes an IScope.
 */
using System;

internal interface IScopedContext : IKeyedSource, IDisposable
{
	IScope GetContext();
}
