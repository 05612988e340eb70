/*
 * Records the gmmk state of target before calling gmmj on it; Dispose passes that saved state back
 * to gmmj.
 */
using System;

internal sealed class ScopedRegistration : IDisposable
{
	private object target;

	private PairState previousState;

	public ScopedRegistration(object target)
	{
		previousState = zei.gmmi().gmmk(target);
		this.target = target;
		zei.gmmi().gmmj(target);
	}

	public void Dispose()
	{
		zei.gmmi().gmmj(previousState, target);
	}
}
