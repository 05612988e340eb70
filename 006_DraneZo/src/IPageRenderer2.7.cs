/*
 * Renders element nodes over a channel session, cancellable by token, from either an sgp or an
 * IPageSource source.
 */
using System.Threading;

internal interface IPageRenderer2
{
    void Render(IChannelSession session, CancellationToken cancellationToken, sgp source, ElementNode[] elements);

    void Render(IChannelSession session, CancellationToken cancellationToken, IPageSource source, ElementNode[] elements);
}
