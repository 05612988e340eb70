/// <summary>
/// Disposable runner that runs an action under a cancellation token.
/// </summary>
internal interface IAsyncRunner : System.IDisposable { void RunAsync(System.Threading.CancellationToken cancellationToken, System.Action action); }
