/*
 * Disposable service provider that also returns a voe registry.
 */
using System;

internal interface IServiceContainer : IServiceProvider, IDisposable
{
    voe GetRegistry();
}
