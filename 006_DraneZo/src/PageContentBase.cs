/// <summary>
/// Abstract page content that is a resource owner and element container and requires subclasses to
/// supply DraneZo resources.
/// </summary>
internal abstract class PageContentBase : PageContentCore, IResourceOwner, IElementContainer, IPageContext2
{
    public abstract DraneZo.Resources GetResources();
}
