/// <summary>
/// Disposable runner that produces an IPaintOperation from an IWorkbookView and an xid path.
/// </summary>
internal interface IQueryRunner2 : System.IDisposable
{
    IPaintOperation Run(IWorkbookView container, xid path);
}
