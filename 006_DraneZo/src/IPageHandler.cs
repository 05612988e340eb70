/// <summary>
/// Processes one DraneZo.Page passed to its Handle method.
/// </summary>
internal interface IPageHandler
{
    void Handle(DraneZo.Page page);
}
