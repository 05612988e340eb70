/// <summary>
/// Asynchronous client contract built around an OpenAIContext. InitializeAsync starts from either a
/// context or a string id, SendAsync sends a message with a context, and DeleteAsync takes an id
/// and returns a bool. GetContext returns an OpenAIContext, and every async method takes a nullable
/// cancellation token.
/// </summary>
internal interface IAIClient
{
    System.Threading.Tasks.Task SendAsync(string message, DraneZo.AI.OpenAIContext context, System.Nullable<System.Threading.CancellationToken> token);
    System.Threading.Tasks.Task InitializeAsync(DraneZo.AI.OpenAIContext context, System.Nullable<System.Threading.CancellationToken> token);
    System.Threading.Tasks.Task InitializeAsync(string id, System.Nullable<System.Threading.CancellationToken> token);
    System.Threading.Tasks.Task<bool> DeleteAsync(string id, System.Nullable<System.Threading.CancellationToken> token);
    DraneZo.AI.OpenAIContext GetContext();
}
