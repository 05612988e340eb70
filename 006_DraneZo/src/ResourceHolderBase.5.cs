/// <summary>
/// Abstract page context whose subclasses supply the Resources object.
/// </summary>
internal abstract class ResourceHolderBase : zmo, tuy, szw, IPageContext2
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract DraneZo.Resources GetResources();
}
