/// <summary>
/// Binds a qnr target against an IPageGeometry, returning no result.
/// </summary>
internal interface IBinder2
{
    void Bind(IPageGeometry geometry, qnr target);
}
