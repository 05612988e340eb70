/*
 * Asynchronous client for message threads. CreateRunAsync sends a list of message requests and
 * yields a string, CancelRunAsync takes a run id, and CompleteAsync finishes; every cancellation
 * token is nullable.
 */
using DraneZo.AI;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal interface IThreadClient
{
	Task<string> CreateRunAsync(List<ThreadMessageCreateRequest> messages, CancellationToken? cancellationToken);

	Task CancelRunAsync(string runId, CancellationToken? cancellationToken);

	Task CompleteAsync(CancellationToken? cancellationToken);
}
