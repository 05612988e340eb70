/// <summary>
/// Resolves a page source within a channel session into a disposable task.
/// </summary>
internal interface IResolver3
{
    IDisposableTask Resolve(IChannelSession session, IPageSource source);
}
