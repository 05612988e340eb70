/// <summary>
/// Extends IPageContext with list getters for pages, resource hosts and ufn annotations; a second
/// annotation overload takes an xdp argument.
/// </summary>
internal interface IPageContextGroup : IPageContext
{
    System.Collections.Generic.List<IPageContext> GetPages();
    System.Collections.Generic.List<ufn> GetAnnotations();
    System.Collections.Generic.List<ufn> GetAnnotations(xdp p0);
    System.Collections.Generic.List<IResourceHost> GetResourceHosts();
}
