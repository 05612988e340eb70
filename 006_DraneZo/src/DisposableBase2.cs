/*
 * Dispose pattern: Dispose calls overridable DisposeCore(true), then suppresses finalization.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ScopeAttribute(ElementKind.Class)]
internal class DisposableBase2 : IDisposable
{
	public void Dispose()
	{
		this.DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void DisposeCore(bool disposing)
	{
	}
}
