/*
 * Async calls to an assistant built on an OpenAI context: send a prompt with a context, ask by
 * context or by prompt alone, or check a prompt for a bool; each token is nullable, so null may be
 * passed.
 */
using System.Threading;
using System.Threading.Tasks;

interface IOpenAiAssistant {
    Task SendPrompt(string prompt, DraneZo.AI.OpenAIContext context, CancellationToken? cancellationToken);

    Task Ask(DraneZo.AI.OpenAIContext context, CancellationToken? cancellationToken);

    Task Ask(string prompt, CancellationToken? cancellationToken);

    Task<bool> CheckAsync(string prompt, CancellationToken? cancellationToken);

    DraneZo.AI.OpenAIContext GetContext();
}
