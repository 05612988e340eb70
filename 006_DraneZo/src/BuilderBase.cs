/*
 * Base for disposable builders: Dispose forwards to the overridable Dispose3 with true.
 */
using System;

internal abstract class BuilderBase : IDisposable
{
	public void Dispose()
	{
		Dispose3(true);
	}

	protected virtual void Dispose3(bool explicitDisposing)
	{
	}
}
