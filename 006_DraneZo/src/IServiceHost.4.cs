/*
 * Disposable service provider that also exposes its azh host.
 */
using System;

internal interface IServiceHost : IServiceProvider, IDisposable
{
	azh GetHost();
}
