/*
 * Disposable service provider that also exposes an hqk host.
 */
using System;

internal interface IHostProvider : System.IServiceProvider, System.IDisposable
{
    hqk GetHost();
}
