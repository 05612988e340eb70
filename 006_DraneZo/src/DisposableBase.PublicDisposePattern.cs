/*
 * Public half of the dispose pattern: Dispose calls auod(true) and then suppresses finalization,
 * while ThrowIfDisposed lets members reject calls by checking the disposed flag.
 */
using System;

internal partial class DisposableBase : IDisposable
{
	public bool IsDisposed()
	{
		return this.disposed;
	}

	public void Dispose()
	{
		this.auod(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void DisposeManaged()
	{
	}

	protected virtual void DisposeUnmanaged()
	{
	}

	protected void ThrowIfDisposed()
	{
		bool flag = this.IsDisposed();
		if (flag)
		{
			throw new ObjectDisposedException(null);
		}
	}

	private bool disposed;
}
