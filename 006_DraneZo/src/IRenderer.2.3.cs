/*
 * BeginRender returns an IDisposable that both Render overloads take back, together with a bhr
 * host, cancellation token and qxe data.
 */
using System;
using System.Threading;

internal interface IRenderer
{
	IDisposable BeginRender();

	void Render(IDisposable disposable, bhr host, CancellationToken cancellationToken, qxe[] xcData);

	void Render(IDisposable disposable, bhr host, CancellationToken cancellationToken, grl[] xElement, qxe[] xcData);
}
