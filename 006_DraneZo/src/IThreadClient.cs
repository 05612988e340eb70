using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Asynchronous thread client that starts a run from messages and returns a string, deletes a
/// thread by id, and cancels a run; each call takes a nullable cancellation token.
/// </summary>
internal interface IThreadClient
{
	Task<string> CreateRunAsync(List<DraneZo.AI.ThreadMessageCreateRequest> messages, CancellationToken? cancellationToken);
	Task DeleteThreadAsync(string threadId, CancellationToken? cancellationToken);
	Task CancelRunAsync(CancellationToken? cancellationToken);
}
