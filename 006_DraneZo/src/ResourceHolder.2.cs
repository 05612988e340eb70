/// <summary>
/// Abstract graphic group of page elements that must return its DraneZo resources.
/// </summary>
internal abstract class ResourceHolder : kcw, pok, IGraphicGroup, IPageElements
{
    public abstract DraneZo.Resources GetResources();
}
