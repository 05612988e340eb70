/*
 * Disposable service provider that also exposes its scoped services.
 */
using System;

internal interface IServiceScope : IServiceProvider, IDisposable
{
	ScopedServices GetScopedService();
}
