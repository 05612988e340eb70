/*
 * Async client that sends a list of thread message requests and yields a string, deletes by thread
 * id, and closes.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

internal interface IThreadClient
{
	/// <summary>
	/// Each cancellation token is nullable, so callers may pass null.
	/// </summary>
	Task<string> SendMessageAsync(List<ThreadMessageCreateRequest> requests, CancellationToken? cancellationToken);

	Task DeleteAsync(string threadId, CancellationToken? cancellationToken);

	Task CloseAsync(CancellationToken? cancellationToken);
}
