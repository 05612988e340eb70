#pragma warning disable 1591

using System.Threading;

internal sealed partial class CancelableLoop : LoopTaskBase
{
	internal CancelableLoop(CancellationToken c)
	{
		cancelToken = c;
	}
	/// <summary>
	/// Checks the token once per call and does nothing when cancellation has not been requested.
	/// </summary>
	public override void RunUntilCancelled()
	{
		if (cancelToken.IsCancellationRequested)
		{
			TaskUtilities.OnCancelled();
		}
	}
	/// <summary>
	/// Replaces the token; only checks made after this call use the new one.
	/// </summary>
	public void SetCancelToken(CancellationToken c)
	{
		cancelToken = c;
	}
	public override void ResetState()
	{
	}
}
