/*
 * Disposable contract whose one method, Register, takes a CancellationToken together with an
 * Action callback.
 */
using System;
using System.Threading;

[JsAccess(JsExposureKind.Restricted)]
internal interface IAsyncRunner : IDisposable
{
	void Register(CancellationToken cancellationToken, Action callback);
}
