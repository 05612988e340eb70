/*
 * Disposable service provider that also returns its ServiceContainer3 scope.
 */
using System;

internal interface IServiceScopeHost : System.IServiceProvider, System.IDisposable
{
    ServiceContainer3 GetScope();
}
