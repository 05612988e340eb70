/*
 * Abstract type that combines tks, aari and the resource and page-context interfaces, with
 * subclasses supplying GetResources.
 */
using DraneZo;

internal abstract class ResourceHolder
    :tks,
    IResourceHost,
    aari,
    IPageContext
{
    [System.Runtime.CompilerServices.SpecialName]
    public abstract Resources GetResources();
}
