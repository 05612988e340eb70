using System.Threading;

internal sealed partial class CancellableTask : RunnableBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CancellableTask"/> class.
    /// </summary>
    /// <param name="t">The cancel token.</param>
    internal CancellableTask(CancellationToken t)
        : base()
    {
        token = t;
    }

    /// <summary>
    /// Called at checkpoints; once cancellation is requested it reports an interruption through
    /// ErrorReporter.
    /// </summary>
    public override void CheckCancellation()
    {
        if (token.IsCancellationRequested)
        {
            ErrorReporter.ThrowInterrupted();
        }
    }

    /// <summary>
    /// Sets the cancel token.
    /// </summary>
    /// <param name="t">The cancel token.</param>
    public void SetToken(CancellationToken t)
    {
          // Swapping the token affects only the checks made after the swap.
          token = t;
    }

    /// <summary>
    /// There is no state to reset, because the token is kept.
    /// </summary>
    public override void Reset()
    {
    }
}
