/*
 * Sends prompts or requests built from a string or an OpenAIContext, each cancellable through an
 * optional token, validates prompts asynchronously and exposes its context.
 */
using DraneZo.AI;
using System.Threading;
using System.Threading.Tasks;


internal interface IPromptClient
{
  Task SendPrompt(
    string p0,
    OpenAIContext p1,
    CancellationToken? p2);

  Task SendRequest(OpenAIContext p0, CancellationToken? p1);

  Task SendRequest(string p0, CancellationToken? p1);

  Task<bool> ValidatePrompt(
    string p0,
    CancellationToken? p1);

  OpenAIContext GetContext();
}
