/// <summary>
/// Declares opening a channel session from a context and a renderer.
/// </summary>
internal interface ISessionFactory
{
    IChannelSession OpenSession(SessionContext context, IPageRenderer2 renderer);
}
