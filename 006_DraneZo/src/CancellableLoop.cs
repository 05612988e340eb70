/*
 * Runs body for each index from start up to but not including end, moving by step. The token is
 * checked before every call, so a cancellation stops the loop with OperationCanceledException;
 * RunLoop uses a step of 1.
 */
using System;
using System.Threading;

#nullable disable
internal sealed class CancellableLoop : LoopBase
  {
    public void RunLoop(int start, int end, Action<int> body, CancellationToken cancellationToken) => this.RunSteppedLoop(start, end, 1, body, cancellationToken);

    public void RunSteppedLoop(
      int start,
      int end,
      int step,
      Action<int> body,
      CancellationToken cancellationToken)
    {
      for (int index = start; index < end; index += step)
      {
        cancellationToken.ThrowIfCancellationRequested();
        body(index);
      }
    }
  }
