/// <summary>
/// Disposable contract that maps a render context and a comparison result to a permission check.
/// </summary>
internal interface IAsyncResolver : System.IDisposable
{
    IPermissionCheck ResolveAsync(IRenderContext2 context, ComparisonResult comparison);
}
