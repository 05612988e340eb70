/*
 * Declares thread message operations using DraneZo.AI types. Creating a batch of messages returns
 * a string, deleting takes a message id, and listing completes without a value. Every cancellation
 * token is nullable.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

internal interface IThreadClient
{
    Task<string> CreateMessagesAsync(List<ThreadMessageCreateRequest> messages, CancellationToken? cancellationToken);
    Task DeleteMessageAsync(string messageId, CancellationToken? cancellationToken);
    Task ListMessagesAsync(CancellationToken? cancellationToken);
}
