/// <summary>
/// Binds a print session and a renderer into a resource session.
/// </summary>
internal interface IBinder
{
IResourceSession Bind(IPrintSession session, IPageRenderer2 renderer);
}
