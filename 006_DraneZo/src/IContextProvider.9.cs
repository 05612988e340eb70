/*
 * Disposable service provider that also returns a vak context object.
 */
using System;

internal interface IContextProvider : IServiceProvider, IDisposable
{
    vak GetContext();
}
