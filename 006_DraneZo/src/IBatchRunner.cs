/*
 * Declares a runner for a batch of items, with a cancellation token.
 */
using System.Threading;

internal interface IBatchRunner
{
    void RunBatch(BatchRequest request, BatchItem[] items, SessionContext context, CancellationToken cancellationToken);
}
