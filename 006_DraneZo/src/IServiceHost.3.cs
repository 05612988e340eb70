/*
 * Disposable service-provider contract that also exposes a Notification.
 */
using System;

internal interface IServiceHost : IServiceProvider, IDisposable
{
	Notification GetNotification();
}
