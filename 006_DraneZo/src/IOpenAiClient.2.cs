/*
 * Asynchronous client over an OpenAIContext that sends by container name, by context or by both,
 * validates a prompt with a bool result, and exposes the current context. The cancellation tokens
 * are nullable, so callers may pass null.
 */
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

internal interface IOpenAiClient
{
    Task SendPromptAsync(string containerName, OpenAIContext context, CancellationToken? token);
    Task SendAsync(OpenAIContext context, CancellationToken? token);
    Task SendAsync(string containerName, CancellationToken? token);
    Task<bool> ValidatePromptAsync(string prompt, CancellationToken? token);
    OpenAIContext GetContext();
}
