/// <summary>
/// Listener told of IOException failures and of integer progress, each together with the sender.
/// </summary>
internal interface IErrorListener : IListenerBase
{
    void OnError(object sender, System.IO.IOException error);

    void OnProgress(object sender, int progress);
}
