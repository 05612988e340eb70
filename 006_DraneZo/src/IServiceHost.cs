/*
 * A disposable IServiceProvider that also exposes its ConfigurationOptions.
 */
using System;

internal interface IServiceHost : IServiceProvider, IDisposable
{
	ConfigurationOptions GetOptions();
}
