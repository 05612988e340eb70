/*
 * Asynchronous client for a message thread that sends a batch of messages or a single message, or
 * cancels a run.
 */
using System;

internal interface IMessageThreadClient
{
    /// <summary>
    /// Only the batch send yields a string, and every token is nullable, so null may be passed.
    /// </summary>
    System.Threading.Tasks.Task<string> SendMessagesAsync(System.Collections.Generic.List<DraneZo.AI.ThreadMessageCreateRequest> messages, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task SendMessageAsync(string message, System.Nullable<System.Threading.CancellationToken> cancellationToken);
    System.Threading.Tasks.Task CancelRunAsync(System.Nullable<System.Threading.CancellationToken> cancellationToken);
}
