/// <summary>
/// Script-visible contract resolving a query result against a resource store.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ComInterfaceType(ComponentPriority.Low)]
internal interface IQueryResolver
{
    IQueryResult Resolve(IResourceStore store);
}
