/*
 * Holds a cancellation token that SetToken can replace. Run does nothing while no cancellation is
 * requested, and calls Logger3.ecnh once the token reports cancellation.
 */
using System.Threading;

internal sealed class CancellableTask : fdx
{
	#region Instance Fields
	private CancellationToken token;
	#endregion
	#region Constructors & Destructors
	internal CancellableTask(CancellationToken paramCancellationToken)
	{
		token = paramCancellationToken;
	}
	#endregion

	#region Instance Methods
	public override void Run()
	{
		if (!token.IsCancellationRequested)
		{
			return;
		}
		Logger3.ecnh();
	}

	public void SetToken(CancellationToken paramCancellationToken)
	{
		token = paramCancellationToken;
	}

	public override void Reset()
	{
	}
	#endregion
}
