/*
 * A disposable IServiceProvider that also hands out its ServiceContext.
 */
using System;

#nullable disable
#pragma warning disable CS1591
internal interface IServiceHost : IServiceProvider, IDisposable
{
  ServiceContext GetContext();
}
